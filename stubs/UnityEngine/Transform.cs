// Stand-in for Unity's engine (not rebuilt): Transform (hierarchy, Find by path, positions with parents' position and scale).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTr;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get => parentTr; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t.parentTr != null) t = t.parentTr; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Vector3 position
		{
			// This stub's world position is the parent's position plus the local position scaled
			// by the parent's lossy scale, without turning it by the parent's rotation. Unity's
			// Transform also applies the parents' rotations, so positions under a rotated parent
			// differ from Unity.
			get => parentTr == null ? localPosition : parentTr.position + Vector3.Scale(parentTr.lossyScale, localPosition);
			set
			{
				if (parentTr == null) { localPosition = value; return; }
				Vector3 s = parentTr.lossyScale, d = value - parentTr.position;
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		public Vector3 lossyScale => parentTr == null ? localScale : Vector3.Scale(parentTr.lossyScale, localScale);
		public Quaternion rotation
		{
			get => parentTr == null ? localRotation : parentTr.rotation * localRotation;
			set => localRotation = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Translate(Vector3 v, Space relativeTo) => position += relativeTo == Space.Self ? rotation * v : v;
		public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
		public void Rotate(Vector3 euler, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(euler);
			else rotation = Quaternion.Euler(euler) * rotation;
		}

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentTr) return;
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy, wasAsset = gameObject.isAsset;
			SetParentRaw(p);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (p != null && p.gameObject.isAsset && !wasAsset)
				foreach (Transform t in Walk()) { t.gameObject.isAsset = true; t.gameObject.registered = false; Engine.objects.Remove(t.gameObject); }
			else if (wasAsset && (p == null || !p.gameObject.isAsset)) gameObject.Register();
			if (gameObject.isAsset) return;
			bool now = gameObject.activeInHierarchy;
			if (now && (!was || wasAsset)) Engine.Activated(gameObject);
			else if (was && !now && !wasAsset) Engine.Deactivated(gameObject);
		}
		internal void SetParentRaw(Transform p)
		{
			parentTr?.children.Remove(this);
			parentTr = p;
			p?.children.Add(this);
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children) if (!c.destroyed && c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		/// <summary>This transform and all below it, depth first.</summary>
		internal IEnumerable<Transform> Walk()
		{
			yield return this;
			foreach (Transform c in children.ToArray()) foreach (Transform d in c.Walk()) yield return d;
		}
		internal List<T> Collect<T>(bool includeInactive, bool selfOnly, bool firstOnly)
		{
			var list = new List<T>();
			foreach (Transform t in selfOnly ? new[] { this } : Walk())
			{
				if (!selfOnly && !includeInactive && !t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components)
					if (!c.destroyed && c is T tc) { list.Add(tc); if (firstOnly) return list; }
			}
			return list;
		}
	}
}
