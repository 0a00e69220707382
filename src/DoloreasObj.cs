using UnityEngine;

/// <summary>
/// Doloreas hero.
/// </summary>
public class DoloreasObj : CharObj
{
}
