using UnityEngine;

/// <summary>
/// RokTau hero.
/// </summary>
public class RokTauObj : CharObj
{
}
