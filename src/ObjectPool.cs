/*
 * Pools GameObjects by prefab name. ObjectPool makes one SubPool per name on that name's first
 * Spawn, loading the prefab from Resources at ResourcesDir/name. A SubPool treats its inactive
 * objects as free: Spawn reuses one or instantiates a new one, activates it and calls
 * IReusable.OnSpawn, while Unspawn calls OnUnspawn and deactivates it. Objects stay in their
 * SubPool's list until RemovePool destroys them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按名字从 Resources 的 ResourcesDir 目录加载预制体，回收的对象下次复用
/// </summary>
public class ObjectPool : Singleton<ObjectPool>
{
    //预制体所在目录
    public string ResourcesDir = "";

    private Dictionary<string, SubPool> m_pools = new Dictionary<string, SubPool>();

    /// <summary>
    /// 取出对象
    /// </summary>
    public GameObject Spawn(string name)
    {
        // The prefab is loaded once per name; later spawns of that name reuse the stored SubPool.
        if (!m_pools.ContainsKey(name))
        {
            GameObject prefab = Resources.Load<GameObject>(ResourcesDir + "/" + name);
            m_pools.Add(name, new SubPool(prefab));
        }
        return m_pools[name].Spawn();
    }

    /// <summary>
    /// 回收对象
    /// </summary>
    public void Unspawn(GameObject go)
    {
        // Only the first pool whose list holds the object unspawns it; an object made outside any
        // pool is left as it is.
        foreach (SubPool pool in m_pools.Values)
        {
            if (pool.Contains(go))
            {
                pool.Unspawn(go);
                break;
            }
        }
    }

    /// <summary>
    /// 回收所有对象
    /// </summary>
    public bool UnspawnAll()
    {
        foreach (SubPool pool in m_pools.Values)
        {
            pool.UnspawnAll();
        }
        return true;
    }

    /// <summary>
    /// 销毁一个池和它的所有对象
    /// </summary>
    public void RemovePool(string name)
    {
        if (m_pools.TryGetValue(name, out SubPool pool))
        {
            pool.Clear();
            m_pools.Remove(name);
        }
    }

    public SubPool ChoosePool(string name)
    {
        // Indexing throws KeyNotFoundException for a name that was never spawned.
        return m_pools[name];
    }
}

/// <summary>
/// 一种预制体的对象池
/// </summary>
public class SubPool
{
    private GameObject m_prefab;
    private List<GameObject> m_objects = new List<GameObject>();

    public SubPool(GameObject prefab)
    {
        m_prefab = prefab;
    }

    public bool Contains(GameObject go)
    {
        return m_objects.Contains(go);
    }

    public List<GameObject> ChooseGameObjects()
    {
        return m_objects;
    }

    public GameObject Spawn()
    {
        // The first inactive object is reused, including one that other code deactivated without
        // calling Unspawn.
        GameObject go = m_objects.Find(o => !o.activeSelf);
        if (go == null)
        {
            go = Object.Instantiate(m_prefab);
            m_objects.Add(go);
        }
        go.SetActive(true);
        go.GetComponent<IReusable>()?.OnSpawn();
        return go;
    }

    public void Unspawn(GameObject go)
    {
        go.GetComponent<IReusable>()?.OnUnspawn();
        go.SetActive(false);
    }

    public void UnspawnAll()
    {
        // FindAll takes a snapshot of the active objects, so only those are unspawned.
        foreach (GameObject go in m_objects.FindAll(o => o.activeSelf))
        {
            Unspawn(go);
        }
    }

    public void Clear()
    {
        foreach (GameObject go in m_objects)
        {
            // Unity's Object.Destroy takes effect at the end of the frame, while the list is
            // cleared at once.
            Object.Destroy(go);
        }
        m_objects.Clear();
    }
}
