using UnityEngine;

/// <summary>
/// Glaurung hero. While glaurungFinal is set its final state holds, and the final button ends it.
/// </summary>
public class GlaurungObj : CharObj
{
    public void GlaurungFinalEnd()
    {
        glaurungFinal = false;
    }
}
