// Stand-in for a pool manager (pools really spawn, despawn and reuse clones; no preloading or culling).
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();

    static PoolManager() { Host.OnReset += Pools.Clear; }
}

public class SpawnPool : MonoBehaviour
{
    public string poolName = "";
    // Scene wiring: the prefabs this pool serves, keyed by name into `prefabs` in Awake.
    public List<Transform> prefabList = new List<Transform>();
    public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

    readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
    readonly HashSet<Transform> spawned = new HashSet<Transform>();

    void Awake()
    {
        foreach (var p in prefabList) prefabs[p.name] = p;
        PoolManager.Pools[poolName] = this;
    }

    void OnDestroy()
    {
        if (PoolManager.Pools.TryGetValue(poolName, out var p) && p == this) PoolManager.Pools.Remove(poolName);
    }

    public Transform Spawn(Transform prefab)
    {
        Transform inst = null;
        foreach (var kv in prefabOf)
            if (kv.Value == prefab && kv.Key != null && !spawned.Contains(kv.Key)) { inst = kv.Key; break; }
        if (inst == null)
        {
            inst = Instantiate(prefab.gameObject).transform;
            inst.name = prefab.name;
            inst.parent = transform;
            prefabOf[inst] = prefab;
        }
        spawned.Add(inst);
        inst.gameObject.SetActive(true);
        return inst;
    }

    /// <summary>
    /// Despawn only deactivates the instance and drops it from the spawned set, with no check that
    /// this pool spawned it; PoolManager logs an error for an instance it does not hold.
    /// </summary>
    public void Despawn(Transform instance)
    {
        spawned.Remove(instance);
        instance.gameObject.SetActive(false);
    }

    public bool IsSpawned(Transform instance) => spawned.Contains(instance);
}
