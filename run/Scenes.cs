// The start, the engine's part: the objects of each scene, built from the game's own classes when the game loads
// the scene (no scene file is here). What each scene holds is worked out from the code: the managers its scripts
// reach through s_Instance / Instance, the objects they look up by name, the arrays they index (the scene's entry
// in the table of views, Views, or the code below); every other serialized reference gets a blank placeholder
// (Placeholders). Each scene holds its main camera (the one the battle shakes with its animation) and TopSingleTone,
// which brings the EpicTales prefab up once and keeps it over scene loads; the prefab holds the network and push
// managers (in the social systems' test scenes, NetworkMgr adds the scene's GUI beside its managers).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Run
{
	static class Scenes
	{
		// the scripts of the scene being built: references of their type in the scene point at them
		static List<Component> s_Scripts;

		public static void Build(string sceneName)
		{
			Console.WriteLine("Scene: " + sceneName);
			s_Scripts = new List<Component>();
			List<GameObject> roots = new List<GameObject>();
			Camera camera = Root<Camera>(roots, "Main Camera");
			camera.gameObject.tag = "MainCamera";
			camera.gameObject.AddComponent<Animation>();
			Root<TopSingleTone>(roots, "TopSingleTone");

			// the root objects that the table of views gives the scene
			List<KeyValuePair<GameObject, View>> made = new List<KeyValuePair<GameObject, View>>();
			View scene = Views.Get(sceneName);
			if (scene != null)
			{
				foreach (KeyValuePair<string, View> root in scene.Children)
				{
					GameObject go = Placeholders.NewChild(root.Key, null, true);
					roots.Add(go);
					Placeholders.Shape(go, root.Value, made);
				}
				foreach (KeyValuePair<GameObject, View> m in made)
					s_Scripts.AddRange(Placeholders.Scripts(m.Key));
			}

			switch (sceneName)
			{
				case SceneDefine.BATTLESCENE:
					BattleScene(roots, "LiveMode");
					break;
				case SceneDefine.TUTORIALSCENE:
					BattleScene(roots, "LiveMode");
					break;
				case SceneDefine.NINEBATTLESCENE:
					BattleScene(roots, "TestMode");
					break;
				case SceneDefine.STEELISLAND:
					BattleScene(roots, "InfiniteMode");
					break;
				case SceneDefine.SIMULATIONSCENE:
					BattleScene(roots, "SimulationMode");
					break;
				case SceneDefine.ABYSSSCENE:
					BattleScene(roots, "TestMode");
					Map(roots, "AbyssStageMap", "abyss", "Abyss_BG");
					// the abyss boss's touch gauge
					Root<TouchGageMgr>(roots, "TouchGageMgr");
					break;
			}

			Placeholders.FillShaped(made, s_Scripts, 0);
			foreach (GameObject root in roots)
				Placeholders.Fill(root, s_Scripts);
			s_Scripts = null;
		}

		// a battle scene: BattleMgr, the object whose name tells it the mode, the stage maps it looks up (the test map's ground, which the camera move scrolls) and the points it
		// places the characters on, each group under a parent that it moves: the heroes' three columns (slot i in
		// column i % 3, the first nearest the enemies) face the enemies' across the field, the dungeon's group of 15
		// (a wave's block of slots) 12 ahead as the next round places it; the victory points are the 17 places of the
		// victory line-up
		static void BattleScene(List<GameObject> roots, string mode)
		{
			if (mode != null)
				roots.Add(new GameObject(mode));
			BattleMgr battle = Root<BattleMgr>(roots, "BattleMgr");
			// the HUD and buff display that it copies for each character, under the canvases of the HUD's camera
			battle.hudText = Resources.Load<HudMgr>("Prefabs/Battle/HudMgr");
			battle.buffMgr = Resources.Load<BuffMgr>("Prefabs/Battle/BuffMgr");
			GameObject hud = Placeholders.NewChild("HudCanvas", null, true);
			roots.Add(hud);
			Placeholders.NewChild("HudCamera", hud.transform, true).AddComponent<Camera>();
			battle.hudHpCanvas = Placeholders.NewChild("HudHpCanvas", hud.transform, true);
			battle.hudBuffCanvas = Placeholders.NewChild("HudBuffCanvas", hud.transform, true);
			battle.victoryPoints = Points(roots, "VictoryPoints", 17, 0f, -1.5f);
			battle.testAllyPoints = Points(roots, "AllyPoints", 9, 0f, -2f);
			battle.testEnemyPoints = Points(roots, "EnemyPoints", 9, 4f, 2f);
			battle.dungeonEnemyPoints = Points(roots, "DungeonEnemyPoints", 15, 12f, 2f);
			battle.abyssEnemyPoints = Points(roots, "AbyssEnemyPoints", 9, 6f, 2f);
			battle.abyssHeroPoints = Points(roots, "AbyssHeroPoints", 9, 0f, -2f);
			Map(roots, "TestStageMap", "BG_Plane", "dungeon_Plane", "arena_Plane", "shadow_Plane", "Ground");
			Map(roots, "StageMap", "BG_Plane");
		}

		// the points of a group at x, each with the collider and renderer that BattleMgr switches off: point i in
		// column i % 3 (the first at step from x, the next a step further) and row i / 3, two apart
		static List<GameObject> Points(List<GameObject> roots, string name, int count, float x, float step)
		{
			GameObject group = new GameObject(name);
			group.transform.position = new Vector3(x, 0f, 0f);
			roots.Add(group);
			List<GameObject> points = new List<GameObject>();
			for (int i = 0; i < count; i++)
			{
				GameObject point = new GameObject(name + i);
				point.transform.SetParent(group.transform, false);
				point.transform.localPosition = new Vector3(step * (1 + i % 3), 0f, 2f - 2f * (i / 3));
				point.AddComponent<BoxCollider>();
				point.AddComponent<MeshRenderer>();
				points.Add(point);
			}
			return points;
		}

		// a map of blank planes, each with a renderer
		static void Map(List<GameObject> roots, string name, params string[] planes)
		{
			GameObject map = new GameObject(name);
			foreach (string plane in planes)
			{
				GameObject child = new GameObject(plane);
				child.transform.SetParent(map.transform, false);
				child.AddComponent<MeshRenderer>();
			}
			roots.Add(map);
		}

		static T Root<T>(List<GameObject> roots, string name) where T : Component
		{
			GameObject go = Placeholders.NewChild(name, null, true);
			roots.Add(go);
			T script = go.AddComponent<T>();
			if (Placeholders.IsScript(typeof(T)))
				s_Scripts.Add(script);
			return script;
		}
	}
}
