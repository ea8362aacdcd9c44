using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Helpers for the scene builders: objects by path, components, labels, blank prefabs, and the
	/// references a scene file would have set.
	/// </summary>
	public static class SceneKit
	{
		/// <summary>Finds or creates the scene object at a path such as "UI Root/PanelShop/Label".</summary>
		public static GameObject Obj(string path, bool active = true)
		{
			string[] parts = path.Split('/');
			GameObject current = Player.Objects.FirstOrDefault(o => o.transform.parent == null && o.name == parts[0]);
			if (current == null)
			{
				current = new GameObject(parts[0]);
			}
			for (int i = 1; i < parts.Length; i++)
			{
				Transform child = current.transform.Find(parts[i]);
				if (child == null)
				{
					child = Child(current, parts[i]).transform;
				}
				current = child.gameObject;
			}
			if (!active)
			{
				current.SetActive(false);
			}
			return current;
		}

		/// <summary>Adds a component to the object at the path, or returns the one it has.</summary>
		public static T Add<T>(string path) where T : Component
		{
			GameObject go = Obj(path);
			T c = go.GetComponent<T>();
			return c != null ? c : go.AddComponent<T>();
		}

		public static UILabel Label(string path, string text = "")
		{
			UILabel label = Add<UILabel>(path);
			label.text = text;
			return label;
		}

		/// <summary>A blank asset (not in the scene) with the given components, for Instantiate and pools.</summary>
		public static GameObject Prefab(string name, params Type[] components)
		{
			GameObject go = Player.CreatePrefab(name);
			foreach (Type t in components)
			{
				go.AddComponent(t);
			}
			return go;
		}

		/// <summary>
		/// Gives every component of the scene what a scene file would: serialized strings, arrays
		/// and plain serializable objects are never null, and each still-null reference field gets
		/// the scene's only component of that type, or a blank placeholder child named after the field.
		/// </summary>
		public static void Fill()
		{
			foreach (GameObject go in Player.Objects.ToList())
			{
				foreach (Component c in go.GetComponents<Component>())
				{
					if (c is MonoBehaviour)
					{
						FillFields(c, go);
					}
				}
			}
		}

		static void FillFields(object target, GameObject owner)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					object value = f.GetValue(target);
					if (!serialized || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (value is UnityEngine.Object uo ? uo != null : value != null))
					{
						continue;
					}
					Type ft = f.FieldType;
					if (ft == typeof(string))
					{
						f.SetValue(target, "");
					}
					else if (ft.IsArray)
					{
						f.SetValue(target, Array.CreateInstance(ft.GetElementType(), new int[ft.GetArrayRank()]));
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					{
						f.SetValue(target, Activator.CreateInstance(ft));
					}
					else if (typeof(UnityEngine.Object).IsAssignableFrom(ft))
					{
						if (f.IsDefined(typeof(HideInInspector), false))
						{
							continue;
						}
						f.SetValue(target, Placeholder(ft, f.Name, owner));
					}
					else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						object inner = Activator.CreateInstance(ft);
						FillFields(inner, owner);
						f.SetValue(target, inner);
					}
				}
			}
		}

		static object Placeholder(Type type, string name, GameObject owner)
		{
			if (type == typeof(GameObject))
			{
				return Child(owner, name);
			}
			if (!typeof(Component).IsAssignableFrom(type))
			{
				return null;
			}
			Component own = owner.GetComponent(type);
			if (own != null)
			{
				return own;
			}
			List<Component> found = Player.Objects.Select(o => o.GetComponent(type)).Where(c => c != null).ToList();
			if (found.Count == 1)
			{
				return found[0];
			}
			if (type == typeof(Transform))
			{
				return Child(owner, name).transform;
			}
			if (type.IsAbstract)
			{
				return null;
			}
			return Child(owner, name).AddComponent(type);
		}

		/// <summary>A new object of that name under the parent.</summary>
		public static GameObject Child(GameObject parent, string name, bool active = true)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform);
			go.SetActive(active);
			return go;
		}
	}
}
