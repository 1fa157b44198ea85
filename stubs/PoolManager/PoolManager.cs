// Stand-in for PoolManager (PathologicalGames), written for this game: named pools that spawn by instantiating and despawn by deactivating.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	// A pool is made (on an object named after it) the first time it is asked for.
	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> m_Pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string key]
		{
			get
			{
				SpawnPool pool;
				if (!m_Pools.TryGetValue(key, out pool) || pool == null)
				{
					pool = new GameObject(key).AddComponent<SpawnPool>();
					m_Pools[key] = pool;
				}
				return pool;
			}
		}
	}

	// A pool's prefabs by name; one that no pool set up holds is loaded from Resources under its name.
	public class PrefabsDict
	{
		internal readonly Dictionary<string, Transform> m_Prefabs = new Dictionary<string, Transform>();

		public Transform this[string key]
		{
			get
			{
				Transform prefab;
				if (!m_Prefabs.TryGetValue(key, out prefab) || prefab == null)
				{
					GameObject go = Resources.Load<GameObject>(key);
					prefab = go == null ? null : go.transform;
					m_Prefabs[key] = prefab;
				}
				return prefab;
			}
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		public readonly PrefabsDict prefabs = new PrefabsDict();
		readonly Dictionary<Transform, Transform> m_PrefabOf = new Dictionary<Transform, Transform>();
		readonly List<Transform> m_Spawned = new List<Transform>();
		readonly List<Transform> m_Despawned = new List<Transform>();

		public Transform Spawn(Transform prefab)
		{
			prefabs.m_Prefabs[prefab.name] = prefab;
			Transform inst = m_Despawned.Find(t => t != null && m_PrefabOf[t] == prefab);
			if (inst != null) m_Despawned.Remove(inst);
			else
			{
				inst = Object.Instantiate(prefab.gameObject).transform;
				inst.name = prefab.name;
				inst.parent = transform;
				m_PrefabOf[inst] = prefab;
			}
			m_Spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			if (!m_Spawned.Remove(instance)) return;
			m_Despawned.Add(instance);
			instance.gameObject.SetActive(false);
			instance.parent = transform;
		}

		public void DespawnAll()
		{
			foreach (Transform t in m_Spawned.ToArray()) Despawn(t);
		}
	}
}
