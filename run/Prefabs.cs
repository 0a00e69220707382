// The start, the engine's part: the prefabs the game loads by path (Resources.Load, BundleResources.Load), built
// from the game's own classes (no prefab file is here). A prefab holds the script of its own name, or the scripts
// and children that the table of views (Views) gives it under that name; a script asked for by type
// (Resources.Load<T>) is the prefab's; a character (CharObj) holds the animation adder its script takes from its own
// object. Every other serialized reference gets a blank placeholder (Placeholders), missing art is blank.
using System;
using UnityEngine;

namespace Run
{
	static class Prefabs
	{
		public static void Build(string path, Type asked, GameObject prefab)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			View view = Views.Get(name);
			Type[] scripts = view != null ? view.Scripts : null;
			if (scripts == null)
			{
				Type type = typeof(EpicTales).Assembly.GetType(name);
				scripts = type != null && typeof(MonoBehaviour).IsAssignableFrom(type) && !type.IsAbstract ? new Type[] { type } : Type.EmptyTypes;
			}
			prefab.AddComponent<RectTransform>();
			foreach (Type type in scripts)
				prefab.AddComponent(type);
			if (typeof(Component).IsAssignableFrom(asked) && prefab.GetComponent(asked) == null)
				prefab.AddComponent(asked);
			if (prefab.GetComponent<CharObj>() != null)
				prefab.AddComponent<RuntimeAnimAdder>();

			if (view != null)
				Placeholders.Apply(prefab, view, null, 0);
			DataFiles.Read(path, prefab);
			Placeholders.Fill(prefab, null);
		}
	}
}
