/*
 * Reuses copies of one prefab: Start creates pooledAmount inactive copies, and GetPooledPlatform
 * returns the first inactive copy or adds one new copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformPooling : MonoBehaviour
{
    public GameObject pooledPlatform;
    public int pooledAmount;

    List<GameObject> pooledPlatforms;
    // Start is called before the first frame update
    void Start()
    {
        pooledPlatforms = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledPlatform);
            obj.SetActive(false);
            pooledPlatforms.Add(obj);
        }
    }

    public GameObject GetPooledPlatform()
    {
        // A copy counts as free while inactive, so callers must activate it before the next
        // request or they get the same one back.
        for (int i = 0; i < pooledPlatforms.Count; i++)
        {
            if (!pooledPlatforms[i].activeInHierarchy)
            {
                return pooledPlatforms[i];
            }
        }

        GameObject obj = Instantiate(pooledPlatform);
        obj.SetActive(false);
        pooledPlatforms.Add(obj);
        return obj;
    }
}
