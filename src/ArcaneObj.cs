using UnityEngine;

/// <summary>
/// Arcane hero. orbRemmoveAction removes its orb bullet, which is done when a round is cleared.
/// </summary>
public class ArcaneObj : CharObj
{
    public BulletBase.removeAction orbRemmoveAction;
}
