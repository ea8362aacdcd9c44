// Stand-in for Unity's engine (not rebuilt): Application, Screen, Debug, Input, Camera, Physics/colliders, PlayerPrefs, Resources, TextAsset, JsonUtility, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using StandIn;

namespace UnityEngine
{
	/// <summary>
	/// Imitates engine services with fixed or host-fed values. Input comes from a queue the host
	/// fills, the mouse hits colliders through an orthographic camera, prefs persist to a JSON
	/// file, and resources load from a folder or a host registry.
	/// </summary>
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static string identifier => "com.example.petmatch";
		/// <summary>
		/// Always Android whatever the host, unlike Unity, which reports the platform actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate { get; set; } = -1;
		public static void Quit() => Player.QuitRequested = true;
		public static void OpenURL(string url) => Player.Write("OpenURL: " + url);
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width => Settings.ScreenWidth;
		public static int height => Settings.ScreenHeight;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class Debug
	{
		public static void Log(object message) => Player.Write(message == null ? "Null" : message.ToString());
		public static void LogWarning(object message) => Player.Write("Warning: " + message);
		public static void LogError(object message) => Player.Write("Error: " + message);
		public static void LogException(Exception e) => Player.Write("Exception: " + e);
	}

	// ---- input ----
	public enum KeyCode { None = 0, Escape = 27 }
	public enum TouchPhase { Began, Moved, Ended }
	public struct Touch
	{
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		internal static readonly Queue<(int kind, Vector3 pos, KeyCode key)> feed = new Queue<(int, Vector3, KeyCode)>(); // 0 move, 1 down, 2 up, 3 key
		static readonly bool[] button = new bool[3], down = new bool[3], up = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static bool moved;
		static GameObject pressTarget, overTarget;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => 0;
		public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
		public static bool GetMouseButton(int b) => b >= 0 && b < 3 && button[b];
		public static bool GetMouseButtonDown(int b) => b >= 0 && b < 3 && down[b];
		public static bool GetMouseButtonUp(int b) => b >= 0 && b < 3 && up[b];
		/// <summary>
		/// Keys are cleared every frame and set only together with their key-down, so GetKey is
		/// true only in the frame of the press, unlike Unity, where it stays true while the key is
		/// held.
		/// </summary>
		public static bool GetKey(KeyCode k) => keys.Contains(k);
		public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
		public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
		/// <summary>
		/// An unknown key name gives KeyCode.None and so false, unlike Unity, which throws an
		/// ArgumentException.
		/// </summary>
		static KeyCode Parse(string n) => Enum.TryParse(n, true, out KeyCode k) ? k : KeyCode.None;

		/// <summary>Applies the host's queued input for this frame: the keys, and either the moves up to the next button change or that one change.</summary>
		internal static void NextFrame()
		{
			for (int i = 0; i < 3; i++) down[i] = up[i] = false;
			keys.Clear(); keysDown.Clear();
			moved = false;
			bool pressed = false;
			while (feed.Count > 0)
			{
				var (kind, pos, key) = feed.Peek();
				if (kind == 3) { feed.Dequeue(); keys.Add(key); keysDown.Add(key); continue; }
				if (pressed || (kind != 0 && moved)) break; // a button change gets a frame of its own
				feed.Dequeue();
				pressed = kind != 0;
				if (pos != mousePosition) moved = true;
				mousePosition = pos;
				if (kind == 1) { down[0] = true; button[0] = true; }
				if (kind == 2) { up[0] = true; button[0] = false; }
			}
		}

		/// <summary>OnMouseDown/Enter/Up/UpAsButton to the object whose collider is under the pointer (through Camera.main).</summary>
		internal static void DispatchMouse()
		{
			Camera cam = Camera.main;
			if (cam == null || !(down[0] || up[0] || moved || button[0])) return;
			GameObject hit = Physics.Raycast(cam.ScreenPointToRay(mousePosition), out RaycastHit h) ? h.collider.gameObject : null;
			// Only OnMouseDown, OnMouseEnter, OnMouseUp and OnMouseUpAsButton are sent; unlike
			// Unity, there is no OnMouseOver, OnMouseExit or OnMouseDrag.
			if (down[0]) { pressTarget = hit; overTarget = hit; if (hit != null) Send(hit, "OnMouseDown"); }
			else if (hit != overTarget) { overTarget = hit; if (hit != null) Send(hit, "OnMouseEnter"); }
			if (up[0])
			{
				GameObject target = pressTarget; pressTarget = null;
				if (target) { Send(target, "OnMouseUp"); if (target == hit) Send(target, "OnMouseUpAsButton"); }
			}
		}
		static void Send(GameObject go, string msg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) Engine.Call(mb, msg);
		}
		internal static void Reset()
		{
			feed.Clear(); keys.Clear(); keysDown.Clear();
			for (int i = 0; i < 3; i++) button[i] = down[i] = up[i] = false;
			mousePosition = Vector3.zero; moved = false; pressTarget = overTarget = null;
		}
	}

	// ---- camera and physics ----
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane => 0.3f;
		public float aspect { get; set; }

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Object o in Engine.LiveObjects(typeof(Camera)))
				{
					var c = (Camera)o;
					if (!c.enabled) continue;
					// Unlike Unity, which matches only the MainCamera tag and gives null without
					// one, the name Main Camera also counts, and otherwise the first enabled
					// camera is returned.
					if (c.gameObject.name == "Main Camera" || c.gameObject.tag == "MainCamera") return c;
					first ??= c;
				}
				return first;
			}
		}

		float PixelsPerUnit => Screen.height / (2f * orthographicSize);
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position; float k = PixelsPerUnit;
			return new Vector3((p.x - c.x) * k + Screen.width / 2f, (p.y - c.y) * k + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position; float k = PixelsPerUnit;
			return new Vector3((s.x - Screen.width / 2f) / k + c.x, (s.y - Screen.height / 2f) / k + c.y, c.z + s.z);
		}
		public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), Vector3.forward);
		/// <summary>Camera space looks down -z (as Unity's); camera rotation is not used.</summary>
		public Matrix4x4 worldToCameraMatrix
		{
			get { Vector3 c = transform.position; return new Matrix4x4(new float[] { 1, 0, 0, -c.x, 0, 1, 0, -c.y, 0, 0, -1, c.z, 0, 0, 0, 1 }); }
		}
		public Matrix4x4 cameraToWorldMatrix
		{
			get { Vector3 c = transform.position; return new Matrix4x4(new float[] { 1, 0, 0, c.x, 0, 1, 0, c.y, 0, 0, -1, c.z, 0, 0, 0, 1 }); }
		}
	}

	public class Collider : Component
	{
		internal virtual bool HitXY(Vector3 p, out float zNear) { zNear = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		internal override bool HitXY(Vector3 p, out float zNear)
		{
			Vector3 s = transform.lossyScale, c = transform.position;
			Vector3 h = Vector3.Scale(size, s) / 2f;
			h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
			zNear = c.z - h.z;
			return p.x >= c.x - h.x && p.x <= c.x + h.x && p.y >= c.y - h.y && p.y <= c.y + h.y;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);
		/// <summary>Rays run along z (orthographic): the nearest active box whose x/y extent holds the ray's x/y.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			float best = float.PositiveInfinity;
			foreach (Object o in Engine.LiveObjects(typeof(Collider)))
			{
				var col = (Collider)o;
				if (!col.HitXY(origin, out float z)) continue;
				// The ray's x and y direction is ignored, and boxes are tested only in x/y with
				// rotation unused, unlike Unity's full 3D raycast.
				float d = Math.Max(0f, (z - origin.z) * Math.Sign(direction.z == 0 ? 1 : direction.z));
				if (d > maxDistance || d >= best) continue;
				best = d;
				hit = new RaycastHit { collider = col };
			}
			return hit.collider != null;
		}
	}

	// ---- storage and assets ----
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> data;
		static string File => Path.Combine(Settings.DataFolder, "PlayerPrefs.json");
		static Dictionary<string, JsonElement> Data
		{
			get
			{
				if (data != null) return data;
				data = System.IO.File.Exists(File)
					? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)) ?? new Dictionary<string, JsonElement>()
					: new Dictionary<string, JsonElement>();
				return data;
			}
		}
		static void Set(string key, object value)
		{
			// Every set writes the whole file at once, unlike Unity, which keeps changes in memory
			// until Save or quit.
			Data[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}
		internal static void Reset() => data = null;

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int def) => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : def;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string def) => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : def;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Settings.DataFolder);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data));
		}
	}

	public class TextAsset : Object
	{
		byte[] data;
		internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }
		public byte[] bytes => data;
		public string text
		{
			get { string s = Encoding.UTF8.GetString(data); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; }
		}
		public override string ToString() => text;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type)
		{
			if (cache.TryGetValue(path, out Object o) && o && type.IsInstanceOfType(o)) return o;
			o = null;
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path);
				if (file != null) o = new TextAsset(System.IO.File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file));
			}
			if (o == null && registered.TryGetValue(path, out Object r) && r && type.IsInstanceOfType(r)) o = r;
			if (o == null && type.IsAssignableFrom(typeof(GameObject)))
				o = Player.CreatePrefab(path.Substring(path.LastIndexOf('/') + 1));
			if (o != null) cache[path] = o;
			return o;
		}
		static string FindFile(string path)
		{
			string full = Path.Combine(Settings.ResourcesFolder, path.Replace('/', Path.DirectorySeparatorChar));
			string dir = Path.GetDirectoryName(full), nm = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			if (System.IO.File.Exists(full) && !full.EndsWith(".prefab")) return full;
			foreach (string f in Directory.GetFiles(dir, nm + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == nm && !f.EndsWith(".meta") && !f.EndsWith(".prefab")) return f;
			return null;
		}
		public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
		public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { asset = Load(path, type), progress = 1f, isDone = true };
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { progress = 1f, isDone = true };
		internal static void Reset() => cache.Clear();
	}

	public class ScriptableObject : Object { }

	public static class JsonUtility
	{
		/// <summary>
		/// IncludeFields covers only public fields and SerializeField is not read, so private
		/// fields marked with it are skipped, unlike Unity's JsonUtility.
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
		};
		static void FieldsOnly(JsonTypeInfo ti)
		{
			if (ti.Kind != JsonTypeInfoKind.Object) return;
			for (int i = ti.Properties.Count - 1; i >= 0; i--)
				if (ti.Properties[i].AttributeProvider is System.Reflection.PropertyInfo) ti.Properties.RemoveAt(i);
		}
		public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize(json, type, options);
	}

	// ---- attributes ----
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public readonly float height; public SpaceAttribute(float height) { this.height = height; } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		static EventSystem instance;
		public static EventSystem current => Object.IsNull(instance) ? instance = new EventSystem() : instance;
		/// <summary>
		/// Always false, unlike Unity, which tests the pointer against UI objects.
		/// </summary>
		public bool IsPointerOverGameObject() => false;
	}
}

namespace UnityEngine.SocialPlatforms
{
	// src only imports the namespace (a namespace exists only with a type in it).
	public interface ILocalUser { }
}
