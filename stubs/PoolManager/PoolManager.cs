// Stand-in for PathologicalGames' PoolManager (Pools[name].Spawn and Despawn), written from its callers in src.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	/// <summary>The pools by name. A name with no live pool gets a new pool object in the scene.</summary>
	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool pool;
				if (pools.TryGetValue(poolName, out pool) && pool != null) return pool;
				pool = new GameObject(poolName).AddComponent<SpawnPool>();
				pool.poolName = poolName;
				pools[poolName] = pool;
				return pool;
			}
		}

		internal void Add(SpawnPool pool) { pools[pool.poolName] = pool; }
	}

	/// <summary>Spawns copies of a prefab under itself and hands despawned (inactive) copies out again.</summary>
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";

		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		readonly Dictionary<Transform, int> despawnCount = new Dictionary<Transform, int>();
		readonly HashSet<Transform> despawned = new HashSet<Transform>();

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
			PoolManager.Pools.Add(this);
		}

		public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform); }

		public Transform Spawn(Transform prefab)
		{
			Transform inst = null;
			foreach (Transform t in despawned)
				if (t != null && prefabOf[t] == prefab) { inst = t; break; }
			if (inst != null) despawned.Remove(inst);
			else
			{
				inst = ((GameObject)Instantiate(prefab.gameObject)).transform;
				inst.parent = transform;
				prefabOf[inst] = prefab;
			}
			inst.position = prefab.position;
			inst.rotation = prefab.rotation;
			inst.gameObject.SetActive(true);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			if (instance == null || despawned.Contains(instance)) return;
			instance.gameObject.SetActive(false);
			despawnCount[instance] = Despawns(instance) + 1;
			if (prefabOf.ContainsKey(instance)) despawned.Add(instance);
		}

		/// <summary>Despawns after the given seconds of game time, unless it was despawned in between.</summary>
		public void Despawn(Transform instance, float seconds)
		{
			StartCoroutine(DespawnLater(instance, seconds, Despawns(instance)));
		}

		int Despawns(Transform instance) { return instance != null && despawnCount.TryGetValue(instance, out int n) ? n : 0; }

		IEnumerator DespawnLater(Transform instance, float seconds, int despawnsBefore)
		{
			yield return new WaitForSeconds(seconds);
			if (instance != null && Despawns(instance) == despawnsBefore) Despawn(instance);
		}
	}
}
