using UnityEngine;

/// <summary>
/// A hero that changes form: changeObj and line2Obj are the changed model and outline, normalObj
/// and line1Obj the usual ones.
/// </summary>
public class TransformCharObj : CharObj
{
    /// <summary>
    /// Puts the hero back in its usual form, as it starts.
    /// </summary>
    public void ChangeCancel()
    {
        if (normalObj != null)
            normalObj.SetActive(true);
        if (line1Obj != null)
            line1Obj.SetActive(true);
        if (changeObj != null)
            changeObj.SetActive(false);
        if (line2Obj != null)
            line2Obj.SetActive(false);
    }
}
