// The start, the engine's part: the player's taps. In a player the scene file names, for each button, the script
// and the public method that a tap calls (with its one argument); here the taps come on standard input, one a line,
// read on a background thread and applied between two frames on the loop's thread, one line at each:
//   Type.Method [argument]     a tap on the first shown object (hierarchy order) that carries the script Type
//   Type[N].Method [argument]  the same on the N-th (from 0) shown object with that script: a list's rows
//   wait N                     N frames pass before the next line
//   release                    the finger is lifted: Input.GetMouseButtonUp(0) is true during the next frame
//   back                       the Android back key is pressed: Input.GetKeyDown(KeyCode.Escape) is true during the
//                              next frame
//   screen                     prints each shown object's text (Text, InputField; empty ones left out) with its
//                              path, then the open popups and menus
// Blank lines and lines starting with # are skipped. The argument is the rest of the line, converted to the
// method's parameter (int, long, float, bool, string, an enum by name or number).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Run
{
	public static class Taps
	{
		static readonly ConcurrentQueue<string> s_Lines = new ConcurrentQueue<string>();
		static int s_Wait;

		// reads the lines of input on a background thread until it ends
		public static void Read(System.IO.TextReader input)
		{
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = input.ReadLine()) != null)
					s_Lines.Enqueue(line);
			});
			reader.IsBackground = true;
			reader.Start();
		}

		// between two frames: the next line, unless a wait is still running
		public static void Apply()
		{
			if (s_Wait > 0 && --s_Wait > 0)
				return;
			string line;
			while (s_Lines.TryDequeue(out line))
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				Do(line);
				return;
			}
		}

		// one line of taps, applied now
		public static void Do(string line)
		{
			if (line == "screen")
			{
				Screen();
				return;
			}
			if (line == "release")
			{
				EngineHost.ReleaseMouseButton(0);
				return;
			}
			if (line == "back")
			{
				EngineHost.PressKey(KeyCode.Escape);
				return;
			}
			int space = line.IndexOf(' ');
			string head = space < 0 ? line : line.Substring(0, space);
			string argument = space < 0 ? null : line.Substring(space + 1).Trim();
			if (head == "wait")
			{
				int frames;
				if (argument != null && int.TryParse(argument, out frames))
					s_Wait = frames;
				else
					Console.WriteLine("tap: wait takes a number of frames: " + line);
				return;
			}
			int dot = head.LastIndexOf('.');
			if (dot <= 0 || dot == head.Length - 1)
			{
				Console.WriteLine("tap: not a line of taps: " + line);
				return;
			}
			string typeName = head.Substring(0, dot);
			string methodName = head.Substring(dot + 1);
			int index = 0;
			int bracket = typeName.IndexOf('[');
			if (bracket >= 0)
			{
				if (!typeName.EndsWith("]") || !int.TryParse(typeName.Substring(bracket + 1, typeName.Length - bracket - 2), out index) || index < 0)
				{
					Console.WriteLine("tap: not a line of taps: " + line);
					return;
				}
				typeName = typeName.Substring(0, bracket);
			}
			Tap(typeName, index, methodName, argument);
		}

		static void Tap(string typeName, int index, string methodName, string argument)
		{
			Type type = FindType(typeName);
			if (type == null)
			{
				Console.WriteLine("tap: no script " + typeName);
				return;
			}
			MethodInfo method = FindMethod(type, methodName, argument != null);
			if (method == null)
			{
				Console.WriteLine("tap: " + typeName + " has no public method " + methodName + (argument != null ? " taking an argument" : ""));
				return;
			}
			Component target = null;
			int found = 0;
			GameObject last = null;
			foreach (Component c in Shown())
			{
				if (c.GetType() != type || c.gameObject == last)
					continue;
				last = c.gameObject;
				if (found++ == index)
				{
					target = c;
					break;
				}
			}
			if (target == null)
			{
				Console.WriteLine("tap: no shown " + typeName + (index > 0 ? "[" + index + "]" : "") + " (" + found + " shown)");
				return;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				if (i == 0 && argument != null)
				{
					try
					{
						values[0] = Convert(argument, parameters[0].ParameterType);
					}
					catch (Exception)
					{
						Console.WriteLine("tap: " + typeName + "." + methodName + " takes " + parameters[0].ParameterType.Name + ", not " + argument);
						return;
					}
				}
				else
					values[i] = parameters[i].DefaultValue;
			}
			try
			{
				method.Invoke(target, values);
			}
			catch (TargetInvocationException e)
			{
				// as the engine prints an exception of a script
				Console.Error.WriteLine("Exception: " + e.InnerException);
			}
		}

		// the script of that simple name (the game's and the engine's components)
		static Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t))
						return t;
				}
			}
			return null;
		}

		// a public method the tap can call: one parameter with an argument, none without (but optional ones)
		static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
			{
				if (m.Name != name || m.IsGenericMethodDefinition)
					continue;
				ParameterInfo[] parameters = m.GetParameters();
				int required = 0;
				foreach (ParameterInfo p in parameters)
				{
					if (!p.IsOptional)
						required++;
				}
				if (withArgument ? parameters.Length >= 1 && required <= 1 : required == 0)
					return m;
			}
			return null;
		}

		static object Convert(string argument, Type type)
		{
			if (type.IsEnum)
				return Enum.Parse(type, argument, true);
			if (type == typeof(string))
				return argument;
			return System.Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
		}

		// the components of the shown objects in hierarchy order: the root objects as the scenes made them, each
		// followed by its children
		static List<Component> Shown()
		{
			List<Component> shown = new List<Component>();
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				if (t.parent == null)
					shown.AddRange(t.GetComponentsInChildren<Component>(false));
			}
			return shown;
		}

		static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}

		// what is shown: the texts, then the open popups and menus
		static void Screen()
		{
			Console.WriteLine("screen: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			List<Component> shown = Shown();
			foreach (Component c in shown)
			{
				string value = c is Text ? ((Text)c).text : c is InputField ? ((InputField)c).text : null;
				if (!string.IsNullOrEmpty(value))
					Console.WriteLine("  " + PathOf(c.transform) + ": " + value.Replace("\n", "\\n"));
			}
			foreach (Component c in shown)
			{
				string name = c.GetType().Name;
				if (name.EndsWith("Popup") || name.EndsWith("Menu") || c is UIPopup)
					Console.WriteLine("  open " + name + ": " + PathOf(c.transform));
			}
		}
	}
}
