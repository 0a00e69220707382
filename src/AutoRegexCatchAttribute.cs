using System;

/// <summary>
/// Marks a field that is filled from the property named propName.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class AutoRegexCatchAttribute : Attribute
{
	public string propName;
}
