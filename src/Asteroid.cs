/*
 * Gives each pooled rock a random spin, plays a pitched sound and a smoke puff where it strikes
 * anything but the player, and fires a destruction effect from a shared pool whenever it is
 * disabled. Effect pools come from the ParticleEffects singleton, so that object's Awake must have
 * run before a rock starts or is disabled.
 */
using UnityEngine;
using System;

public class Asteroid : MonoBehaviour
{
    /// <summary>
    /// Amounts passed to Funnel's fuel and material events when this rock enters the funnel.
    /// </summary>
    public int fuel, material;

    [SerializeField] float maxTorque = 2;
    [SerializeField] float minTorque = 0.2f;

    /// <summary>
    /// The rock disables itself once hitCount exceeds this, so with 999 it goes on the thousandth
    /// counted hit.
    /// </summary>
    [SerializeField] int maxCollisions = 999;
    private Rigidbody2D rb2D;
    private AudioSource audioSource;
    private ObjectPool collisionSmoke;
    private ObjectPool destroyEffect;
    /// <summary>
    /// Only the latest object is remembered, so alternating between two objects still counts every
    /// hit.
    /// </summary>
    private GameObject lastObjectHit;
    private int hitCount;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        ApplyRandomTorque();
        collisionSmoke = ParticleEffects.singleton.smokeEffect;
    }

    public void ApplyRandomTorque()
    {
        // Fetched here as well because the spawner calls this right after activating a rock,
        // before that rock's Start has run.
        if (rb2D == null)
        {
            rb2D = GetComponent<Rigidbody2D>();
        }
        // Clearing spin first makes each call set a fresh spin instead of adding to the old one.
        rb2D.angularVelocity = 0;

        // Magnitude lies between minTorque and maxTorque with an even chance of either sign, e.g.
        // 1.1 may become -1.1.
        float torque = UnityEngine.Random.Range(minTorque, maxTorque) * (UnityEngine.Random.value < 0.5f ? 1 : -1);
        rb2D.AddTorque(torque);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
            return;

        //Avoid any fast multi collisions
        if (lastObjectHit == collision.gameObject)
            return;

        lastObjectHit = collision.gameObject;

        hitCount++;
        if (hitCount > maxCollisions)
        {
            gameObject.SetActive(false);
            return;
        }

        if (audioSource != null)
        {
            audioSource.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
            audioSource.Play();
        }
        GameObject particles = collisionSmoke.GetAvailableObject();
        particles.transform.position = collision.contacts[0].point;
        particles.SetActive(true);
        particles.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Runs on every disable, whether the funnel swallowed the rock, it left the map or it hit too
    /// often; the pool is picked by tag once and then cached.
    /// </summary>
    private void OnDisable()
    {
        if (destroyEffect == null)
        {
            switch (tag)
            {
                case "Asteroid":
                    destroyEffect = ParticleEffects.singleton.asteroidDestruction;
                    break;
                case "Fuel":
                    destroyEffect = ParticleEffects.singleton.fuelDestruction;
                    break;
                case "Terraforming Mat":
                    destroyEffect = ParticleEffects.singleton.biomassDestruction;
                    break;
            }
        }

        GameObject destroyPFX = destroyEffect.GetAvailableObject();
        destroyPFX.transform.position = transform.position;
        destroyPFX.SetActive(true);
        destroyPFX.GetComponent<ParticleSystem>().Play();
        destroyPFX.GetComponent<AudioSource>().Play();

    }
}
