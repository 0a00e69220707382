using System;

/// <summary>
/// Marks a field that takes the value of the property named propName.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class RegexPropertyCatchAttribute : Attribute
{
	public string propName;
}
