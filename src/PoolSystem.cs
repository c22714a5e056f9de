using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out pooled objects, instantiating from a named prefab when no pooled one is offered.
/// </summary>
public class PoolSystem : MonoBehaviour
{
    [SerializeField] public GameObject[] prefabs;
    [SerializeField] Transform parent;

    [HideInInspector] public List<GameObject> pools = new List<GameObject>();

    public GameObject GetGameObject(string name)
    {
        // A freed unit of that name is claimed and handed back; only when none is free does a new one
        // get instantiated.
        foreach (GameObject p in pools)
        {
            PoolUnit pu = p.GetComponent<PoolUnit>();
            if (pu.isOk(name))
            {
                p.SetActive(true);
                return p;
            }
        }

        return GetFromPrefabs(name);
    }

    GameObject GetFromPrefabs(string name)
    {
        foreach (GameObject go in prefabs)
        {
            PoolUnit pu = go.GetComponent<PoolUnit>();
            if (pu.myName == name)
            {
                GameObject _go = Instantiate(go, parent);
                pools.Add(_go);
                return _go;
            }
        }

        // Null when no prefab's PoolUnit carries the requested name.
        return null;
    }
}
