using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds instances of one prefab. Callers activate what they get and deactivate it to give it back.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public GameObject prefab;

    private List<GameObject> instances = new List<GameObject>();

    public GameObject GetAvailableObject()
    {
        foreach (GameObject instance in instances)
        {
            if (!instance.activeSelf)
                return instance;
        }

        // Every instance is in use; the new one comes inactive, like the prefab, so no OnEnable
        // or OnDisable fires before the caller activates it.
        GameObject newInstance = Instantiate(prefab);
        instances.Add(newInstance);
        return newInstance;
    }
}
