using UnityEngine;

/// <summary>
/// Mika hero.
/// </summary>
public class MikaObj : CharObj
{
}
