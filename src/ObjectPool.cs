/*
 * Reuses prefab instances by name. Spawn takes the oldest idle object of that name, or
 * instantiates one from Resources under ResourceDir, then records it as spawned and calls OnSpawn
 * on its IReusable components. Unspawn calls OnUnspawn and parks the object under the pool in its
 * idle list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池: hands out pooled copies of the prefabs under Resources/Prefabs/OBJ and takes them back.
/// Idle objects wait under the pool, which is kept across scenes.
/// </summary>
public class ObjectPool : Singleton<ObjectPool>
{
    public string ResourceDir = "Prefabs/OBJ";

    private Dictionary<string, List<GameObject>> m_Idle = new Dictionary<string, List<GameObject>>();
    private List<GameObject> m_Spawned = new List<GameObject>();

    public GameObject Spawn(string name)
    {
        if (!m_Idle.ContainsKey(name))
        {
            m_Idle[name] = new List<GameObject>();
        }
        List<GameObject> idle = m_Idle[name];
        idle.RemoveAll(item => item == null);

        GameObject go;
        if (idle.Count > 0)
        {
            go = idle[0];
            idle.RemoveAt(0);
        }
        else
        {
            go = Instantiate(Resources.Load<GameObject>(ResourceDir + "/" + name));
            // Instantiate gives the copy a "(Clone)" suffix; resetting the name lets Unspawn find
            // the idle list under the spawn name.
            go.name = name;
        }
        m_Spawned.Add(go);
        foreach (IReusable item in go.GetComponents<IReusable>())
        {
            item.OnSpawn();
        }
        return go;
    }

    public void Unspawn(GameObject go)
    {
        // Only objects spawned here and not yet returned are taken back.
        if (!m_Spawned.Remove(go) || go == null)
            return;
        foreach (IReusable item in go.GetComponents<IReusable>())
        {
            item.OnUnspawn();
        }
        go.transform.SetParent(transform);
        m_Idle[go.name].Add(go);
    }

    public void UnspawnAll()
    {
        foreach (GameObject go in m_Spawned.ToArray())
        {
            Unspawn(go);
        }
    }
}
