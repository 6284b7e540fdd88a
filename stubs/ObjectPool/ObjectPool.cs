// Stand-in for the object-pool extension methods (Spawn, Recycle): recycled copies of a prefab are kept and handed out again.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ObjectPool
{
    // Keyed by reference: UnityEngine.Object's Equals makes all destroyed objects equal.
    private static readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
    private static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

    /// <summary>A recycled copy of the prefab, or a new one; parented (local values kept) and active.</summary>
    public static GameObject Spawn(this GameObject prefab, Transform parent)
    {
        if (prefab is null) throw new System.ArgumentNullException(nameof(prefab), "Spawn: no prefab");
        Prune();
        GameObject obj = null;
        if (pooled.TryGetValue(prefab, out List<GameObject> free) && free.Count > 0)
        {
            obj = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
        }
        if (obj == null)
        {
            obj = Object.Instantiate(prefab);
            prefabOf[obj] = prefab;
        }
        obj.transform.SetParent(parent, false);
        obj.SetActive(true);
        return obj;
    }

    /// <summary>Deactivates the object; one spawned from a prefab is kept for that prefab's next Spawn.</summary>
    public static void Recycle(this GameObject obj)
    {
        if (obj == null) { if (!(obj is null)) prefabOf.Remove(obj); return; }
        obj.SetActive(false);
        if (!prefabOf.TryGetValue(obj, out GameObject prefab) || prefab == null) return;
        if (!pooled.TryGetValue(prefab, out List<GameObject> free)) pooled[prefab] = free = new List<GameObject>();
        if (!free.Contains(obj, ReferenceEqualityComparer.Instance)) free.Add(obj);
    }

    public static void Recycle<T>(this T component) where T : Component
    {
        if (component is null) return;
        component.gameObject.Recycle();
    }

    /// <summary>Forgets destroyed objects (a scene load destroys the pooled copies) and destroyed prefabs.</summary>
    private static void Prune()
    {
        foreach (GameObject key in prefabOf.Keys.Where(o => o == null || prefabOf[o] == null).ToList()) prefabOf.Remove(key);
        foreach (GameObject key in pooled.Keys.ToList())
        {
            if (key == null) pooled.Remove(key);
            else pooled[key].RemoveAll(o => o == null);
        }
    }
}
