/*
 * Keeps pooled asteroids streaming through the square from -50 to 50 on both axes: ten are placed
 * at once, then one more every spawnInterval seconds while the live count kept by
 * DespawnOutOfBounds stays within maximumAsteroids. Each rock starts on a random edge and is
 * pushed toward a random point on the opposite edge.
 */
using UnityEngine;
using System.Collections;

public class AsteroidSpawner : MonoBehaviour
{
    [SerializeField] float spawnInterval = 2;
    [SerializeField] int maximumAsteroids = 50;

    readonly float mapHeight = 100;
    readonly float mapWidth = 100;

    ObjectPool asteroidPool;

    // Use this for initialization
    void Start()
    {
        asteroidPool = GetComponent<ObjectPool>();
        for (int i = 0; i < 10; i++)
        {
            SpawnAsteroid();
        }

        StartCoroutine(SpawnAsteroidCoroutine());
    }


    IEnumerator SpawnAsteroidCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(spawnInterval);
            // Checked after the interval, so a spawn held back by the cap happens as soon as a
            // rock despawns; because of <=, a count of 50 still spawns and can reach 51.
            yield return new WaitUntil(() => DespawnOutOfBounds.asteroidCount <= maximumAsteroids);
            SpawnAsteroid();
        }
    }

    void SpawnAsteroid()
    {
        GameObject asteroid = asteroidPool.GetAvailableObject();
        asteroid.SetActive(true);
        Rigidbody2D rb2D = asteroid.GetComponent<Rigidbody2D>();
        // A pooled asteroid keeps the velocity it had when disabled; the impulse starts from rest.
        rb2D.velocity = Vector2.zero;

        Vector2 moveDirection;
        float x = UnityEngine.Random.Range(-50f, 50f);
        float y = UnityEngine.Random.Range(-50f, 50f);
        Vector2 spawnPoint;
        // 0 is the left edge, 1 right, 2 bottom, 3 top; the integer Range excludes 4, so the
        // default case is not reached.
        int spawnSide = UnityEngine.Random.Range(0, 4);
        float force = UnityEngine.Random.Range(0.4f, 1);
        switch (spawnSide)
        {
            case 0:
                spawnPoint = new Vector2(-50, x);
                // Example: x = 10, y = -20 spawns at (-50, 10) and aims at (50, -20); the
                // direction is normalized, so the impulse is just force (0.4 to 1) whatever the
                // distance.
                moveDirection = new Vector2(50, y) - spawnPoint;
                rb2D.AddForce(moveDirection.normalized * force, ForceMode2D.Impulse);
                break;
            case 1:
                spawnPoint = new Vector2(50, x);
                moveDirection = new Vector2(-50, y) - spawnPoint;
                rb2D.AddForce(moveDirection.normalized * force, ForceMode2D.Impulse);
                break;
            case 2:
                spawnPoint = new Vector2(x, -50);
                moveDirection = new Vector2(y, 50) - spawnPoint;
                rb2D.AddForce(moveDirection.normalized * force, ForceMode2D.Impulse);
                break;
            case 3:
                spawnPoint = new Vector2(x, 50);
                moveDirection = new Vector2(y, -50) - spawnPoint;
                rb2D.AddForce(moveDirection.normalized * force, ForceMode2D.Impulse);
                break;
            default:
                spawnPoint = Vector3.zero;
                break;
        }
        asteroid.GetComponent<Asteroid>().ApplyRandomTorque();
        // The impulse depends only on direction, so moving the rock onto its edge afterwards does
        // not change it.
        asteroid.transform.position = spawnPoint;
    }
}
