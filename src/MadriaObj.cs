using UnityEngine;

/// <summary>
/// Madria hero. Effects cast by it release its final when the target's buffs are reset.
/// </summary>
public class MadriaObj : CharObj
{
    public void MadriaFinalRelease()
    {
    }
}
