// Stand-in for Unity's engine (not rebuilt): Object (Unity null semantics, Destroy, Instantiate with hierarchy copy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		[NonSerialized] int instanceId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName = "";

		public string name
		{
			get => this is Component c && c.gameObject != null ? c.gameObject.name : objName;
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else objName = value; }
		}
		public int GetInstanceID() => instanceId != 0 ? instanceId : instanceId = ++nextId;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => GetInstanceID();

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.pendingDestroy.Add((obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// For a child object, its root is marked here; Unity applies DontDestroyOnLoad only to
			// root objects and warns when it is given a child.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Object o in Engine.LiveObjects(typeof(T))) return (T)o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (Object o in Engine.LiveObjects(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}

		public static Object Instantiate(Object original) => Cloner.Clone(original, null);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, (position, rotation));
	}

	/// <summary>Copies an object: a GameObject hierarchy with its components' field values, remapping inner references.</summary>
	static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		public static Object Clone(Object original, (Vector3 pos, Quaternion rot)? place)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Type type = original.GetType();
				var plain = (Object)(type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type));
				var m = new Dictionary<object, object> { [original] = plain };
				CopyFields(original, plain, m);
				plain.name = original.name + "(Clone)";
				return plain;
			}
			var map = new Dictionary<object, object>();
			var pairs = new List<(Component src, Component dst)>();
			GameObject copy = CopyTree(srcGo, null, map, pairs);
			foreach (var (s, d) in pairs) CopyFields(s, d, map);
			copy.name = srcGo.name + "(Clone)";
			Transform t = copy.transform;
			if (place.HasValue) { t.position = place.Value.pos; t.rotation = place.Value.rot; }
			if (!copy.isAsset) { copy.Register(); Engine.Activated(copy); }
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.name, false);
			go.activeSelf = src.activeSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform st = src.transform, dt = go.transform;
			dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
			if (parent != null) dt.SetParentRaw(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				go.components.Add(nc);
				map[c] = nc;
				pairs.Add((c, nc));
			}
			foreach (Transform child in st.children.ToArray()) CopyTree(child.gameObject, dt, map, pairs);
			return go;
		}

		static FieldInfo[] Fields(Type t)
		{
			if (fieldCache.TryGetValue(t, out var f)) return f;
			var list = new List<FieldInfo>();
			// Private fields are collected too, unless they are marked NonSerialized; Unity's
			// Instantiate copies only public or SerializeField fields and leaves the rest at their
			// initializer values.
			for (Type b = t; b != null && b != typeof(Object) && b != typeof(Component) && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo fi in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!fi.IsDefined(typeof(NonSerializedAttribute), false) && !fi.IsInitOnly && !typeof(Delegate).IsAssignableFrom(fi.FieldType)) list.Add(fi);
			return fieldCache[t] = list.ToArray();
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Convert(f.GetValue(src), map, 0));
		}

		static object Convert(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) return map.TryGetValue(v, out var m) ? m : v;
			if (depth > 8) return v;
			Type t = v.GetType();
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(Convert(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(Convert(e, map, depth + 1));
				return nl;
			}
			if (Attribute.IsDefined(t, typeof(SerializableAttribute)) && !(v is Delegate) && !(v is IEnumerable) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object n = Activator.CreateInstance(t);
				foreach (FieldInfo f in Fields(t)) f.SetValue(n, Convert(f.GetValue(v), map, depth + 1));
				return n;
			}
			// Any other reference, such as a Dictionary or a class without Serializable, is shared
			// between original and copy; Unity does not serialize these, so the copy would keep
			// its own freshly initialized value.
			return v;
		}
	}
}
