// The start, the engine's part: what a scene or prefab file would hold in the serialized fields of its scripts.
// No scene or prefab file is here, so each serialized field (public or [SerializeField]; not static, readonly,
// [NonSerialized] or [HideInInspector], which no one sets in the editor) that is still empty gets what the table of
// views (Views) gives it, else a blank value of its type, as the file would give it with the art missing: a child
// object for a GameObject or a component (a script of the scene itself where the scene holds one of that type), a
// blank asset for a sprite, texture, clip or other asset, an empty string, array or list, a new object for a
// [Serializable] class. A placeholder of a menu or a popup starts hidden, as the game shows those itself. The fields
// the game fills itself when they are empty (loading a prefab) stay empty, and so do those of a character
// (CharObj), which the battle spawns itself.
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

		// fills every script in the tree under root; sceneScripts: the scripts of the scene that references of
		// their type point at (none for a prefab)
		public static void Fill(GameObject root, List<Component> sceneScripts)
		{
			foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (IsScript(mb.GetType()))
					FillFields(mb, mb.GetType(), mb.transform, sceneScripts, 0, null);
			}
		}

		// what a view puts on the object: its scripts, its named children, its scripts' values and fields
		public static void Apply(GameObject go, View view, List<Component> sceneScripts, int depth)
		{
			List<KeyValuePair<GameObject, View>> made = new List<KeyValuePair<GameObject, View>>();
			Shape(go, view, made);
			FillShaped(made, sceneScripts, depth);
		}

		// the object and its named children as the view has them (scripts, size, plain values); made: each of them
		// with its view, for FillShaped once all the objects that references may point at are there
		public static void Shape(GameObject go, View view, List<KeyValuePair<GameObject, View>> made)
		{
			if (view.Size != null)
				((RectTransform)go.transform).sizeDelta = view.Size.Value;
			if (view.Scripts != null)
			{
				foreach (Type type in view.Scripts)
				{
					if (go.GetComponent(type) == null)
						go.AddComponent(type);
				}
			}
			if (view.Children != null)
			{
				foreach (KeyValuePair<string, View> child in view.Children)
				{
					GameObject named = Named(go.transform, child.Key, child.Value == null || !child.Value.Hidden);
					if (child.Value != null)
						Shape(named, child.Value, made);
				}
			}
			if (view.Values != null)
			{
				// the object's own scripts and engine components (a Text's text, an Animator's controller)
				foreach (Behaviour mb in go.GetComponentsInChildren<Behaviour>(true))
				{
					if (mb.gameObject != go)
						continue;
					foreach (KeyValuePair<string, object> value in view.Values)
					{
						FieldInfo f = mb.GetType().GetField(value.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (f != null)
							f.SetValue(mb, value.Value);
						else if (mb.GetType().GetProperty(value.Key) != null)
							mb.GetType().GetProperty(value.Key).SetValue(mb, value.Value);
					}
				}
			}
			made.Add(new KeyValuePair<GameObject, View>(go, view));
		}

		// the fields of the shaped objects' scripts, each view's Fields first
		public static void FillShaped(List<KeyValuePair<GameObject, View>> made, List<Component> sceneScripts, int depth)
		{
			foreach (KeyValuePair<GameObject, View> m in made)
			{
				foreach (MonoBehaviour mb in Scripts(m.Key))
					FillFields(mb, mb.GetType(), m.Key.transform, sceneScripts, depth, m.Value);
			}
		}

		// the game's scripts on the object itself
		public static List<MonoBehaviour> Scripts(GameObject go)
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (mb.gameObject == go && IsScript(mb.GetType()))
					scripts.Add(mb);
			}
			return scripts;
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

		// view: the view of the object the fields are on, whose Fields come before the table's "Class.field"
		static void FillFields(object target, Type type, Transform owner, List<Component> sceneScripts, int depth, View view)
		{
			for (Type t = type; t != null && IsScript(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					View fieldView = null;
					if (view != null && view.Fields != null)
						view.Fields.TryGetValue(f.Name, out fieldView);
					fieldView = fieldView ?? Views.Get(t.Name + "." + f.Name);
					if (!IsSerialized(f) || (fieldView != null && fieldView.Empty))
						continue;
					object value = f.GetValue(target);
					if (value == null || (value is UnityEngine.Object && (UnityEngine.Object)value == null)
						|| (fieldView != null && fieldView.Items != null && value is ICollection && ((ICollection)value).Count == 0))
					{
						value = fieldView != null ? FromView(f.FieldType, f.Name, fieldView, owner, sceneScripts, depth)
							: Blank(f.FieldType, f.Name, owner, sceneScripts, depth);
						if (value != null)
							f.SetValue(target, value);
					}
					else if (value is Array)
						FillElements((Array)value, f.Name, owner, sceneScripts, depth);
				}
			}
		}

		// the value a view gives a field (or an element) of that type: the prefab it names, its slots, or an object
		// of its own
		static object FromView(Type type, string name, View view, Transform owner, List<Component> sceneScripts, int depth)
		{
			if (view.Empty)
				return null;
			if (view.PrefabName != null)
				return Resources.Load(view.PrefabName, type);
			if (view.Items != null)
			{
				bool isArray = type.IsArray;
				Type element = isArray ? type.GetElementType() : type.GetGenericArguments()[0];
				IList items = isArray ? (IList)Array.CreateInstance(element, view.Items.Length) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < view.Items.Length; i++)
				{
					object item = view.Items[i] != null ? FromView(element, name + i, view.Items[i], owner, sceneScripts, depth)
						: Blank(element, name + i, owner, sceneScripts, depth);
					if (item == null && element.IsValueType)
						item = Activator.CreateInstance(element);
					if (isArray)
						items[i] = item;
					else
						items.Add(item);
				}
				return items;
			}
			GameObject go;
			if (view.Path != null)
				go = Named(owner, view.Path, !view.Hidden && !IsShownByGame(type));
			else
				go = NewChild(name, owner, !view.Hidden && !IsShownByGame(type) && (view.Scripts == null || Array.TrueForAll(view.Scripts, s => !IsShownByGame(s))));
			if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform) && !type.IsAbstract && go.GetComponent(type) == null)
				go.AddComponent(type);
			// a named child that is there already is filled with the rest of its tree
			if (view.Path == null || view.Scripts != null || view.Children != null || view.Fields != null || view.Values != null)
				Apply(go, view, sceneScripts, depth + 1);
			if (type == typeof(GameObject))
				return go;
			return go.GetComponent(type);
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
					FillFields(item, item.GetType(), owner, sceneScripts, depth + 1, null);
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
					|| typeof(CharObj).IsAssignableFrom(type))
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
					FillFields(component, type, go.transform, sceneScripts, depth + 1, null);
				return component;
			}
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				if (type.IsAbstract)
					return null;
				UnityEngine.Object asset = Resources.Load(name, type);
				if (IsScript(type) && depth < MaxDepth)
					FillFields(asset, type, owner, sceneScripts, depth + 1, null);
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
					FillFields(obj, type, owner, sceneScripts, depth + 1, null);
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

		// the named child at that path ("A/B"; "": the owner itself; "..": its parent), made where missing (the last one
		// shown or not)
		static GameObject Named(Transform owner, string path, bool active)
		{
			Transform t = owner;
			if (path.Length == 0)
				return owner.gameObject;
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length; i++)
				t = parts[i] == ".." ? t.parent : t.Find(parts[i]) ?? NewChild(parts[i], t, active || i < parts.Length - 1).transform;
			return t.gameObject;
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
