// Stand-in for the Unity engine: the attributes that scripts put on their classes, fields and methods.
using System;

namespace UnityEngine
{
	public sealed class SerializeField : Attribute
	{
	}

	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	// AddComponent adds the named components first, as Unity does
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type;

		public RequireComponent(Type requiredComponent)
		{
			m_Type = requiredComponent;
		}
	}

	// the player loop calls these static methods once, after the first scene has loaded
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
	}
}
