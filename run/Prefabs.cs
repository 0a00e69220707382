// The start, the engine's part: the prefabs the game loads by path (Resources.Load, BundleResources.Load), built
// from the game's own classes (no prefab file is here). A prefab holds the script of its own name; where the name
// is another, the script is the one the code takes from the copy it makes (GetComponent<T>() on the instance);
// a script asked for by type (Resources.Load<T>) is the prefab's; a character (CharObj) holds the animation
// adder its script takes from its own object. Every serialized reference gets a blank placeholder (Placeholders),
// missing art is blank.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Run
{
	static class Prefabs
	{
		static readonly Dictionary<string, Type[]> s_Scripts = new Dictionary<string, Type[]>
		{
			{ "TranslationPrefab", new Type[] { typeof(Translation) } },
			{ "EpicTales", new Type[] { typeof(EpicTales), typeof(NetworkMgr), typeof(GCMManager) } },
			{ "BannerPopup", new Type[] { typeof(BannerPopupMgr) } },
			{ "ChattingCanvas", new Type[] { typeof(ChatCanvas) } },
			{ "MainMenuCanvas", new Type[] { typeof(MainMenuManager), typeof(MainMenuCharManager), typeof(MainMenuScrollManager), typeof(NpcInfoManager) } },
			{ "MainMenuBtnCanvas", new Type[] { typeof(MainMenuBtnManager), typeof(MainUserInfo) } },
			{ "MainMenuLowBtnCanvas", new Type[] { typeof(MainMenuLowBtnManager) } },
			{ "GoodsCanvas", new Type[] { typeof(GoodsCanvas), typeof(GoodsBtnControlManager) } },
		};

		public static void Build(string path, Type asked, GameObject prefab)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Type[] scripts;
			if (!s_Scripts.TryGetValue(name, out scripts))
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

			EpicTales epicTales = prefab.GetComponent<EpicTales>();
			if (epicTales != null)
			{
				// the screen of the game's own popups: the connection warning shows one of its three buttons by index
				GameObject canvas = Placeholders.NewChild("Canvas", prefab.transform, true);
				GameObject popup = Placeholders.NewChild("ConnectWarningPopup", canvas.transform, false);
				epicTales.warningPopup = popup.AddComponent<ConnectWarningPopup>();
				epicTales.warningPopup.mg_Btns = new GameObject[3];
			}

			Placeholders.Fill(prefab, null);
		}
	}
}
