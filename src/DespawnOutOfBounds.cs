/*
 * Counts how many objects carrying this are active and disables each one once it leaves the square
 * from -50 to 50 on both axes; the spawner reads the shared count to cap spawning.
 */
using UnityEngine;
using System.Collections;

public class DespawnOutOfBounds : MonoBehaviour
{
    public static int asteroidCount;
    private Transform myTransform;
    private void OnEnable()
    {
        asteroidCount = asteroidCount + 1;
        StartCoroutine(WaitToLeaveMap());
    }

    private void OnDisable()
    {
        asteroidCount = asteroidCount - 1;
    }

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
    }

    IEnumerator WaitToLeaveMap()
    {
        yield return new WaitUntil(() => myTransform.position.x > 50 || myTransform.position.x < -50 || myTransform.position.y > 50 || myTransform.position.y < -50);
        gameObject.SetActive(false);
    }
}
