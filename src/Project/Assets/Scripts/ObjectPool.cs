using UnityEngine;
using System.Collections.Generic;

// Pools of copies of the named prefabs (shurikens, axes, bullets): a pooled copy waits inactive
// under the pool's object until it is asked for again.
public class ObjectPool : MonoBehaviour
{
    public GameObject[] objectPrefabs = new GameObject[0];
    public int[] amountToBuffer = new int[0];
    public int defaultBufferAmount = 3;

    private List<GameObject>[] pooledObjects;
    private GameObject containerObject;

    void Awake()
    {
        containerObject = new GameObject("ObjectPool");
        pooledObjects = new List<GameObject>[objectPrefabs.Length];
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            pooledObjects[i] = new List<GameObject>();
            int amount = i < amountToBuffer.Length ? amountToBuffer[i] : defaultBufferAmount;
            for (int n = 0; n < amount; n++)
            {
                GameObject copy = Instantiate(objectPrefabs[i]) as GameObject;
                copy.name = objectPrefabs[i].name;
                PoolObject(copy);
            }
        }
    }

    // A pooled copy of the prefab named objectType, made active; with onlyPooled false a new copy
    // is made when none waits.
    public GameObject GetObjectForType(string objectType, bool onlyPooled)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            if (objectPrefabs[i].name != objectType)
                continue;
            List<GameObject> pool = pooledObjects[i];
            pool.RemoveAll(o => o == null);
            if (pool.Count > 0)
            {
                GameObject pooled = pool[0];
                pool.RemoveAt(0);
                pooled.transform.parent = null;
                pooled.SetActive(true);
                return pooled;
            }
            if (!onlyPooled)
            {
                GameObject copy = Instantiate(objectPrefabs[i]) as GameObject;
                copy.name = objectType;
                return copy;
            }
            break;
        }
        return null;
    }

    // Takes the object back into the pool of its prefab; objects of no pool are destroyed.
    public void PoolObject(GameObject obj)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            if (objectPrefabs[i].name != obj.name)
                continue;
            obj.SetActive(false);
            obj.transform.parent = containerObject.transform;
            if (!pooledObjects[i].Contains(obj))
                pooledObjects[i].Add(obj);
            return;
        }
        Destroy(obj);
    }
}
