/*
 * Pre-creates a fixed number of inactive particle effects for each configured prefab and hands
 * them out by pool index. An effect counts as free while its object is inactive. Spawn reuses the
 * first free one and returns null when all are active, and Despawn makes an effect free again. The
 * single instance is published in Start, so earlier callers see null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LBVfxSpawnPool : MonoBehaviour
{
    [Serializable]
    public class Item
    {
        public ParticleSystem prefab;
        public int maxCount;
    }

    public static LBVfxSpawnPool instance;
    public Item[] items;
    /// <summary>
    /// Holds one list per entry in items, at the same index, so poolIndex in Spawn is an index into
    /// items.
    /// </summary>
    List<ParticleSystem>[] pools;

    void Start()
    {
        instance = this;
        int count = 0;
        foreach (var item in items)
        {
            count += item.maxCount;
        }

        pools = new List<ParticleSystem>[items.Length];
        for (int i = 0; i < pools.Length; i++)
        {
            pools[i] = (new List<ParticleSystem>(items[i].maxCount));
        }

        FillPool();
    }

    protected virtual void OnDestroy()
    {
        instance = null;
    }

    void FillPool()
    {
        for (int n = 0; n < pools.Length; n++)
        {
            var item = items[n];
            for (int i = 0; i < item.maxCount; i++)
            {
                var effect = Instantiate(item.prefab, Vector3.zero, Quaternion.identity);
                effect.transform.parent = transform;
                effect.gameObject.SetActive(false);
                pools[n].Add(effect);
            }
        }
    }

    public ParticleSystem Spawn(int poolIndex, Vector3 position, Quaternion rotation)
    {
        foreach (var item in pools[poolIndex])
        {
            if (!item.gameObject.activeSelf)
            {
                item.transform.position = position;
                item.transform.rotation = rotation;
                item.gameObject.SetActive(true);
                // Stop before Play restarts the effect from its beginning.
                item.Stop();
                item.Play();
                return item;
            }
        }

        return null;
    }

    public void Despawn(ParticleSystem item)
    {
        item.transform.parent = transform;
        item.gameObject.SetActive(false);
    }
}
