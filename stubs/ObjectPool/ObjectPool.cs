// Stand-in for the ObjectPool script the game used (the common Unity "ObjectPool" with Spawn/Recycle extension
// methods): Spawn gives a copy of a prefab, re-activating a recycled copy of it when one is waiting, else a new
// Instantiate; Recycle deactivates a spawned copy and keeps it for the next Spawn (an object not from a pool is destroyed).
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	static Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
	static Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

	internal static void Reset()
	{
		pooled.Clear();
		spawned.Clear();
	}

	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
	{
		return Spawn(prefab.gameObject, position, prefab.transform.rotation).GetComponent<T>();
	}

	public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
	{
		List<GameObject> list;
		if (!pooled.TryGetValue(prefab, out list))
		{
			list = new List<GameObject>();
			pooled[prefab] = list;
		}
		GameObject obj = null;
		while (obj == null && list.Count > 0)
		{
			obj = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
		}
		if (obj == null)
			obj = Object.Instantiate(prefab, position, rotation);
		else
		{
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			obj.SetActive(true);
		}
		spawned[obj] = prefab;
		return obj;
	}

	public static void Recycle(this GameObject obj)
	{
		GameObject prefab;
		if (!spawned.TryGetValue(obj, out prefab))
		{
			Object.Destroy(obj);
			return;
		}
		spawned.Remove(obj);
		obj.SetActive(false);
		pooled[prefab].Add(obj);
	}
}
