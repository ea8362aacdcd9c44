// Stand-in for Unity's engine (not rebuilt): GameObject (components, activation with OnEnable/OnDisable, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool isAsset, keepOnLoad, registered;
		[NonSerialized] Transform tr;
		public bool activeSelf { get; internal set; } = true;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any integer is stored here; Unity only accepts layers 0 to 31 and logs an error for
		/// other values.
		/// </summary>
		public int layer { get; set; }

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			tr = new Transform();
			tr.gameObject = this;
			components.Add(tr);
			if (register) Register();
		}
		internal void Register()
		{
			foreach (Transform t in tr.Walk()) { t.gameObject.isAsset = false; if (!t.gameObject.registered) { t.gameObject.registered = true; Engine.objects.Add(t.gameObject); } }
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (isAsset || was == activeInHierarchy) return;
			if (value) Engine.Activated(this); else Engine.Deactivated(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!isAsset && !Engine.building && activeInHierarchy) { Engine.Awake(c); Engine.Enable(c); }
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() => tr.Collect<T>(false, true, false).ToArray();
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) { var l = tr.Collect<T>(includeInactive, false, true); return l.Count > 0 ? l[0] : default; }
		public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (Transform t in tr.Walk())
				if (includeInactive || t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
			return null;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => tr.Collect<T>(includeInactive, false, false).ToArray();
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy) { object c = t.gameObject.GetComponent(typeof(T)); if (c != null) return (T)c; }
			return default;
		}

		public void SendMessage(string method) => Engine.SendToAll(this, method, null, false);
		public void SendMessage(string method, object value, SendMessageOptions options) => Engine.SendToAll(this, method, value, true);

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rootOnly = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			for (int i = 0; i < Engine.objects.Count; i++)
			{
				GameObject go = Engine.objects[i];
				if (go.destroyed || go.name != parts[0] || (rootOnly && go.tr.parent != null) || !go.activeInHierarchy) continue;
				Transform t = parts.Length == 1 ? go.tr : go.tr.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public enum SendMessageOptions { DontRequireReceiver }
}
