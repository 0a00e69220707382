// The start, the engine's part: what a scene or prefab file would hold in the serialized fields of its scripts.
// No scene or prefab file is here, so each serialized field (public or [SerializeField]; not static, readonly,
// [NonSerialized] or [HideInInspector], which no one sets in the editor) that is still empty gets a blank value of
// its type, as the file would give it with the art missing: a child object for a GameObject or a component (a
// script of the scene itself where the scene holds one of that type), a blank asset for a sprite, texture, clip or
// other asset, an empty string, array or list, a new object for a [Serializable] class. A placeholder of a menu or
// a popup starts hidden, as the game shows those itself. The fields the game fills itself when they are empty
// (loading a prefab) stay empty, and so do those of a character (CharObj), which the battle spawns itself, and a
// character's own HUD and buff display, which the battle makes and links to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Run
{
	static class Placeholders
	{
		const int MaxDepth = 3;

		static readonly HashSet<string> s_FilledByGame = new HashSet<string>
		{
			"EpicTales.chatCanvas", "EpicTales.m_BannerPopupMgr", "UIManager.m_HeroPlaceRaceInfoPopup", "BattleMgr.repeatPopup",
		};

		// fills every script in the tree under root; sceneScripts: the scripts of the scene that references of
		// their type point at (none for a prefab)
		public static void Fill(GameObject root, List<Component> sceneScripts)
		{
			foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (IsScript(mb.GetType()))
					FillFields(mb, mb.GetType(), mb.transform, sceneScripts, 0);
			}
		}

		// a class of the game or of a library it uses, not of the engine or of .NET
		public static bool IsScript(Type type)
		{
			return !(type.Namespace != null && type.Namespace.StartsWith("UnityEngine")) && type.Assembly != typeof(object).Assembly;
		}

		static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral
				&& !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsDefined(typeof(HideInInspector), false)
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static void FillFields(object target, Type type, Transform owner, List<Component> sceneScripts, int depth)
		{
			for (Type t = type; t != null && IsScript(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || s_FilledByGame.Contains(t.Name + "." + f.Name))
						continue;
					object value = f.GetValue(target);
					if (value == null || (value is UnityEngine.Object && (UnityEngine.Object)value == null))
					{
						value = Blank(f.FieldType, f.Name, owner, sceneScripts, depth);
						if (value != null)
							f.SetValue(target, value);
					}
					else if (value is Array)
						FillElements((Array)value, f.Name, owner, sceneScripts, depth);
				}
			}
		}

		// the empty slots of an array the script gives a size, and the [Serializable] objects in it
		static void FillElements(Array array, string name, Transform owner, List<Component> sceneScripts, int depth)
		{
			Type element = array.GetType().GetElementType();
			for (int i = 0; i < array.Length; i++)
			{
				object item = array.GetValue(i);
				if (item == null && !element.IsValueType && element != typeof(string))
					array.SetValue(Blank(element, name + i, owner, sceneScripts, depth), i);
				else if (item != null && !element.IsValueType && !(item is UnityEngine.Object) && IsScript(element) && depth < MaxDepth)
					FillFields(item, item.GetType(), owner, sceneScripts, depth + 1);
			}
		}

		static object Blank(Type type, string name, Transform owner, List<Component> sceneScripts, int depth)
		{
			if (type == typeof(string))
				return string.Empty;
			if (type == typeof(GameObject))
				return NewChild(name, owner, true);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)
					|| typeof(CharObj).IsAssignableFrom(type)
					|| ((type == typeof(HudMgr) || type == typeof(BuffMgr)) && owner != null && owner.GetComponent<CharObj>() != null))
					return null;
				if (sceneScripts != null)
				{
					foreach (Component c in sceneScripts)
					{
						if (type.IsInstanceOfType(c))
							return c;
					}
				}
				if (IsScript(type) && depth >= MaxDepth)
					return null;
				GameObject go = NewChild(name, owner, !IsShownByGame(type));
				if (type == typeof(Transform))
					return go.transform;
				Component component = go.GetComponent(type) ?? go.AddComponent(type);
				if (IsScript(type))
					FillFields(component, type, go.transform, sceneScripts, depth + 1);
				return component;
			}
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				if (type.IsAbstract)
					return null;
				UnityEngine.Object asset = Resources.Load(name, type);
				if (IsScript(type) && depth < MaxDepth)
					FillFields(asset, type, owner, sceneScripts, depth + 1);
				return asset;
			}
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			if (type.IsClass && !type.IsAbstract && IsScript(type) && type.IsDefined(typeof(SerializableAttribute), false)
				&& type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object obj = Activator.CreateInstance(type, true);
				if (depth < MaxDepth)
					FillFields(obj, type, owner, sceneScripts, depth + 1);
				return obj;
			}
			return null;
		}

		// menus and popups: the game shows them itself
		static bool IsShownByGame(Type type)
		{
			for (Type t = type; t != null && IsScript(t); t = t.BaseType)
			{
				if (t.Name.EndsWith("Popup") || t.Name.EndsWith("Menu"))
					return true;
			}
			return false;
		}

		// the game's objects are its screens': each has a RectTransform
		public static GameObject NewChild(string name, Transform owner, bool active)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<RectTransform>();
			if (owner != null)
				go.transform.SetParent(owner, false);
			go.SetActive(active);
			return go;
		}
	}
}
