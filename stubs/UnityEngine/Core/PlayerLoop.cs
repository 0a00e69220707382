// Stand-in for the Unity engine: the player loop (the lifecycle messages of MonoBehaviours, the frame's phases,
// object registry, destruction and scene loading). EngineHost is its public face for the host program.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class PlayerLoop
	{
		static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly List<KeyValuePair<float, Object>> s_DelayedDestroy = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly List<GameObject> s_Deferred = new List<GameObject>();
		static readonly List<string[]> s_Messages = new List<string[]>();
		internal static int s_Loading;
		internal static bool s_CreatingAsset;
		static bool s_Initialized;

		internal static void Register(GameObject go)
		{
			if (!s_CreatingAsset)
				s_GameObjects.Add(go);
		}

		internal static List<GameObject> Subtree(GameObject root, bool activeOnly)
		{
			List<GameObject> list = new List<GameObject>();
			CollectSubtree(root.m_Transform, activeOnly, list);
			return list;
		}

		static void CollectSubtree(Transform t, bool activeOnly, List<GameObject> list)
		{
			if (activeOnly && !t.m_GameObject.m_ActiveSelf)
				return;
			list.Add(t.m_GameObject);
			foreach (Transform child in t.m_Children.ToArray())
				CollectSubtree(child, activeOnly, list);
		}

		// --- messages found by reflection, private or public, the most derived declaration first ---

		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition)
						return m;
				}
			}
			return null;
		}

		static MethodInfo Message(Type type, string name)
		{
			Dictionary<string, MethodInfo> methods;
			if (!s_Methods.TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo>();
				s_Methods[type] = methods;
			}
			MethodInfo m;
			if (!methods.TryGetValue(name, out m))
			{
				m = FindMethod(type, name, 0);
				methods[name] = m;
			}
			return m;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Message(mb.GetType(), name);
			if (m == null)
				return;
			try
			{
				object result = m.Invoke(mb, null);
				System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
				// Any message that returns an IEnumerator is run as a coroutine here, Awake and
				// Update included; Unity allows this for Start and some event messages but not for
				// Awake or Update.
				if (routine != null)
					mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static bool SendMessageTo(GameObject go, string methodName, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed)
					continue;
				MethodInfo m = FindMethod(mb.GetType(), methodName, 1) ?? FindMethod(mb.GetType(), methodName, 0);
				if (m == null)
					continue;
				received = true;
				try
				{
					m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { value } : null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
			}
			return received;
		}

		// --- lifecycle ---

		// OnEnable / OnDisable so that they follow enabled and activeInHierarchy, once the behaviour is awake
		static void Refresh(MonoBehaviour mb)
		{
			bool want = mb.m_Awoken && !mb.m_Destroyed && mb.enabled && mb.m_GameObject.activeInHierarchy;
			if (want && !mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = true;
				Call(mb, "OnEnable");
			}
			else if (!want && mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Call(mb, "OnDisable");
			}
		}

		static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
				return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
			}
			Refresh(mb);
		}

		// Awake and OnEnable of every component in the active part of a tree
		internal static void ActivateTree(GameObject root)
		{
			if (root.m_IsAsset)
				return;
			if (s_Loading > 0)
			{
				s_Deferred.Add(root);
				return;
			}
			foreach (GameObject go in Subtree(root, true))
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
						AwakeAndEnable(mb);
				}
			}
		}

		internal static void OnComponentAdded(Component c)
		{
			foreach (RequireComponent rc in c.GetType().GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (c.m_GameObject.GetComponent(rc.m_Type) == null)
					c.m_GameObject.AddComponent(rc.m_Type);
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.m_GameObject.m_IsAsset)
				return;
			s_Behaviours.Add(mb);
			if (s_Loading > 0)
			{
				s_Deferred.Add(c.m_GameObject);
				return;
			}
			AwakeAndEnable(mb);
		}

		internal static void RegisterBehaviour(MonoBehaviour mb)
		{
			s_Behaviours.Add(mb);
		}

		internal static void OnActiveInHierarchyChanged(GameObject go, bool nowActive)
		{
			if (nowActive)
			{
				ActivateTree(go);
				return;
			}
			foreach (GameObject g in Subtree(go, false))
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null)
						continue;
					Refresh(mb);
					mb.StopAllCoroutines();
				}
			}
		}

		internal static void OnBehaviourEnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.m_Awoken)
				return;
			Refresh(mb);
		}

		// --- destruction ---

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null))
				return;
			if (delay > 0f)
				s_DelayedDestroy.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
			else
				s_DestroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> tree = Subtree(go, false);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null)
							Disable(mb);
					}
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
						DestroyComponent(c);
					g.m_Destroyed = true;
					s_GameObjects.Remove(g);
				}
				Transform parent = go.m_Transform.m_Parent;
				if (parent != null)
					parent.m_Children.Remove(go.m_Transform);
				go.m_Transform.m_Parent = null;
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null)
					Disable(mb);
				DestroyComponent(comp);
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		// OnDisable of a behaviour being destroyed, and its coroutines stopped
		static void Disable(MonoBehaviour mb)
		{
			if (mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Call(mb, "OnDisable");
			}
			mb.StopAllCoroutines();
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed)
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_Awoken)
					Call(mb, "OnDestroy");
				s_Behaviours.Remove(mb);
			}
			c.m_Destroyed = true;
		}

		// --- finding ---

		internal static GameObject FindGameObject(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
				foreach (GameObject go in s_GameObjects)
				{
					if (go.m_Transform.m_Parent != null || go.name != parts[0])
						continue;
					Transform t = parts.Length > 1 ? go.m_Transform.Find(parts[1]) : go.m_Transform;
					if (t != null && t.m_GameObject.activeInHierarchy)
						return t.m_GameObject;
				}
				return null;
			}
			foreach (GameObject go in s_GameObjects)
			{
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (type.IsInstanceOfType(c) && !c.m_Destroyed)
						yield return c;
				}
			}
		}

		// --- the frame ---

		// a message that Java code sends to a scene object (UnityPlayer.UnitySendMessage), delivered at the next frame
		internal static void QueueMessage(string gameObjectName, string methodName, string message)
		{
			s_Messages.Add(new string[] { gameObjectName, methodName, message });
		}

		internal static void RunFrame(float deltaTime)
		{
			UnityEngine.SceneManagement.SceneManager.LoadPending();
			foreach (string[] m in s_Messages.ToArray())
			{
				s_Messages.Remove(m);
				GameObject go = FindGameObject(m[0]);
				if (go != null)
					SendMessageTo(go, m[1], m[2]);
			}
			if (!s_Initialized)
			{
				s_Initialized = true;
				CallRuntimeInitializeMethods();
			}
			Time.Advance(deltaTime);

			// Start of every behaviour that is enabled and not started yet (and of those that these Starts create)
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started || !mb.m_OnEnableCalled || mb.m_Destroyed)
						continue;
					mb.m_Started = true;
					any = true;
					Call(mb, "Start");
				}
			}

			// This frame sends no FixedUpdate, unlike Unity, which calls it on a fixed timestep
			// before Update.
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started && mb.m_OnEnableCalled && !mb.m_Destroyed)
					Call(mb, "Update");
			}
			Coroutines.Step(false);
			Animation.AdvanceAll(Time.deltaTime);
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started && mb.m_OnEnableCalled && !mb.m_Destroyed)
					Call(mb, "LateUpdate");
			}
			// OnGUI is called once per frame here, while Unity calls it at least twice a frame for
			// the layout and repaint events, plus once for each input event.
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started && mb.m_OnEnableCalled && !mb.m_Destroyed)
					Call(mb, "OnGUI");
			}
			Coroutines.Step(true);

			for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
			{
				if (s_DelayedDestroy[i].Key <= Time.time)
				{
					s_DestroyQueue.Add(s_DelayedDestroy[i].Value);
					s_DelayedDestroy.RemoveAt(i);
				}
			}
			while (s_DestroyQueue.Count > 0)
			{
				Object[] queue = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach (Object o in queue)
					DestroyNow(o);
			}
		}

		// the static methods marked [RuntimeInitializeOnLoadMethod], called once after the first scene has loaded
		static void CallRuntimeInitializeMethods()
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				string name = assembly.GetName().Name;
				if (name.StartsWith("System") || name.StartsWith("Microsoft") || name == "netstandard" || name == "mscorlib")
					continue;
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type type in types)
				{
					if (type == null)
						continue;
					foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// The attribute's load type is never read, so every such method runs once
						// at the start of the first RunFrame, after any pending scene load; Unity
						// runs BeforeSceneLoad methods before the scene's Awake calls.
						if (!m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false) || m.GetParameters().Length != 0)
							continue;
						try
						{
							m.Invoke(null, null);
						}
						catch (TargetInvocationException e)
						{
							Debug.LogException(e.InnerException);
						}
					}
				}
			}
		}

		// --- scene loading ---

		// destroys the objects of the old scene (but those kept by DontDestroyOnLoad) and lets the host build the new one
		internal static void LoadScene(string sceneName)
		{
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad)
					DestroyNow(go);
			}
			s_Loading++;
			try
			{
				if (EngineHost.SceneBuilder != null)
					EngineHost.SceneBuilder(sceneName);
			}
			finally
			{
				s_Loading--;
			}
			if (s_Loading == 0)
			{
				GameObject[] deferred = s_Deferred.ToArray();
				s_Deferred.Clear();
				foreach (GameObject go in deferred)
				{
					if (!go.m_Destroyed && go.activeInHierarchy)
						ActivateTree(go);
				}
			}
		}
	}
}
