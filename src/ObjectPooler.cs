/*
 * Builds one queue of inactive prefab copies per tagged pool at start, then hands copies out by
 * tag. Each spawn takes the front copy, activates and places it, and puts it straight back at the
 * rear. A pool therefore cycles through its copies and reuses the oldest one even if it is still
 * in play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs before scripts at the default order of 0, so Instance and the pools exist before their
/// Start reads them.
/// </summary>
[DefaultExecutionOrder(-1)]
public class ObjectPooler : MonoBehaviour
{
    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }

    public static ObjectPooler Instance;
    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        poolDictionary = new Dictionary<string, Queue<GameObject>>();

        foreach (Pool pool in pools)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();

            for(int i=0; i<pool.size; i++)
            {
                GameObject obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                objectPool.Enqueue(obj);
            }
            // Dictionary.Add throws on a repeated key, so each tag in pools must be unique.
            poolDictionary.Add(pool.tag, objectPool);
        }
    }

    public GameObject spawnFromPool(string tag, Vector3 position, Quaternion rotation)
    {
        if(!poolDictionary.ContainsKey(tag))
        {
            Debug.LogWarning("Pool with tag " + tag + "doesn't exist.");
            return null;
        }

        GameObject objectToSpawn = poolDictionary[tag].Dequeue();
        objectToSpawn.SetActive(true);
        objectToSpawn.transform.position = position;
        objectToSpawn.transform.rotation = rotation;

        // Re-queued at once rather than on release, so the pool size is the most copies of a tag
        // that can be out at one time.
        poolDictionary[tag].Enqueue(objectToSpawn);
        return objectToSpawn;
    }
}
