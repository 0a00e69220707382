using UnityEngine;

/// <summary>
/// AngryMustache hero.
/// </summary>
public class AngryMustacheObj : CharObj
{
}
