using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using StandIn;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// One run of the game: the settings, the scene list, and the typed commands of the start
	/// (call, tap, swap, key, wait, show, board, quit), each answered with the text it prints.
	/// </summary>
	public class HostSession : IDisposable
	{
		public HostSession(string dataFolder = null, int? seed = null)
		{
			Settings.FromEnvironment();
			if (dataFolder != null)
			{
				Settings.DataFolder = dataFolder;
			}
			if (seed.HasValue)
			{
				Settings.Seed = seed;
			}
			Player.Reset();
			FreshStatics();
			Scenes.RegisterAll();
		}

		static List<KeyValuePair<FieldInfo, object>> firstStatics;

		/// <summary>
		/// Gives the game's and the outside packages' static fields the values they had when the
		/// first run began, as a new start of the program does.
		/// </summary>
		static void FreshStatics()
		{
			if (firstStatics == null)
			{
				firstStatics = typeof(GameDataManager).Assembly.GetTypes().Concat(typeof(UILabel).Assembly.GetTypes()
						.Where(t => t.Namespace == null || t.Namespace == "UnityEngine.Advertisements" || !t.Namespace.StartsWith("UnityEngine") && t.Namespace != "StandIn"))
					.Where(t => !t.ContainsGenericParameters)
					.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					.Where(f => !f.IsLiteral && !f.IsInitOnly)
					.Select(f => new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null)))).ToList();
				return;
			}
			foreach (KeyValuePair<FieldInfo, object> p in firstStatics)
			{
				p.Key.SetValue(null, Copy(p.Value));
			}
		}

		static object Copy(object value)
		{
			if (value is Array a)
			{
				return a.Clone();
			}
			return value is System.Collections.IList && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), value) : value;
		}

		public bool Quit { get; private set; }

		/// <summary>Starts the game at build index 0, as the player does.</summary>
		public void Boot()
		{
			Player.Boot();
			Player.Frame();
		}

		public string Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				return "";
			}
			try
			{
				string output = Execute(words);
				if (Player.QuitRequested)
				{
					Quit = true;
					output += (output.Length > 0 ? "\n" : "") + "the game quit";
				}
				return output;
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				return "error: " + inner.GetType().Name + ": " + inner.Message;
			}
		}

		string Execute(string[] w)
		{
			switch (w[0])
			{
				case "call":
					return Call(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null);
				case "wait":
					Player.Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
					return "";
				case "key":
					InputFeed.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
					Player.Frames(2);
					return "";
				case "show":
					return Show();
				case "board":
					return GameSceneBuilder.BoardText();
				case "tap":
					return w.Length == 2 ? GameSceneBuilder.Press(w[1]) : GameSceneBuilder.Tap(int.Parse(w[1]), int.Parse(w[2]));
				case "swap":
					return GameSceneBuilder.Swap(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3]), int.Parse(w[4]));
				case "quit":
					Quit = true;
					return "bye";
				default:
					return "unknown command: " + w[0] + " (call, tap, swap, key, wait, show, board, quit)";
			}
		}

		/// <summary>A button click: the public method on the scene's component of that type, an active one first.</summary>
		string Call(string target, string arg)
		{
			// "name:Type.Method" clicks the component on the object of that name, e.g. level button "12".
			int colon = target.IndexOf(':');
			string objectName = colon < 0 ? null : target.Substring(0, colon);
			target = target.Substring(colon + 1);
			int dot = target.LastIndexOf('.');
			string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
			Type type = FindType(typeName);
			if (type == null)
			{
				return "no such type: " + typeName;
			}
			// A button may call a component on a hidden panel (as a scene's button wiring does),
			// so an active component is taken first and a hidden one after it.
			Func<Component, bool> named = x => objectName == null || x.gameObject.name == objectName;
			Component c = Active(type).FirstOrDefault(named) ?? Player.Objects.Select(o => o.GetComponent(type)).FirstOrDefault(x => x != null && named(x));
			if (c == null)
			{
				return "no " + typeName + " in " + Player.ActiveScene;
			}
			MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null)
			{
				return "no public method " + target + (arg == null ? "()" : "(arg)");
			}
			object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
			m.Invoke(c, args);
			Player.Frame();
			return "";
		}

		static Type FindType(string name)
		{
			foreach (Assembly a in new[] { typeof(GameDataManager).Assembly, typeof(GameObject).Assembly })
			{
				Type t = a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
				if (t != null)
				{
					return t;
				}
			}
			return null;
		}

		/// <summary>The scene's enabled components of a type on active objects.</summary>
		public static IEnumerable<Component> Active(Type type)
		{
			return Player.Objects.Where(o => o.activeInHierarchy)
				.Select(o => o.GetComponent(type))
				.Where(c => c != null && (!(c is Behaviour b) || b.enabled));
		}

		public static T Active<T>() where T : Component
		{
			return (T)Active(typeof(T)).FirstOrDefault();
		}

		/// <summary>The active scene, its open panels and the texts of its visible labels.</summary>
		public static string Show()
		{
			StringBuilder sb = new StringBuilder("scene: " + Player.ActiveScene + "\n");
			List<GameObject> live = Player.Objects.Where(o => o.activeInHierarchy).ToList();
			sb.Append("panels: " + string.Join(", ", live.Where(o => o.name.IndexOf("panel", StringComparison.OrdinalIgnoreCase) >= 0).Select(o => o.name).Distinct()) + "\n");
			foreach (GameObject o in live)
			{
				UILabel label = o.GetComponent<UILabel>();
				if (label != null && !string.IsNullOrEmpty(label.text))
				{
					sb.Append("label " + Path(o.transform) + ": " + label.text + "\n");
				}
			}
			return sb.ToString().TrimEnd();
		}

		static string Path(Transform t)
		{
			return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
		}

		public void Dispose()
		{
			Player.Reset();
		}
	}
}
