/*
 * Swallows any object with an Asteroid component that enters its trigger, broadcasting the rock's
 * fuel and material through static events, then plays animation, sound, smoke and a tag-specific
 * crunch before disabling the rock.
 */
using UnityEngine;
using System;

public class Funnel : MonoBehaviour
{
    /// <summary>
    /// Start as empty delegates so they can be invoked with no subscribers.
    /// </summary>
    public static Action<int> OnMaterialAdded = (x) => { };
    public static Action<int> OnFuelAdded = (x) => { };

    public ParticleSystem smokeEfx;
    public ParticleSystem asteroidCrunch;
    public ParticleSystem fuelCrunch;
    public ParticleSystem matterCrunch;

    private Animator animator;
    private AudioSource audioSource;

    void Awake()
    {
        // Reset on Awake so handlers from an earlier scene load are dropped; listeners must
        // subscribe afterwards, as FuelTank does in Start.
        OnMaterialAdded = (x) => { };
        OnFuelAdded = (x) => { };
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
            return;

        Asteroid rock = collision.GetComponent<Asteroid>();
        if (rock != null)
        {

            OnFuelAdded(rock.fuel);
            OnMaterialAdded(rock.material);
            animator.SetTrigger("filled");
            audioSource.Play();

            if (collision.CompareTag("Asteroid")) asteroidCrunch.Play();
            if (collision.CompareTag("Fuel")) fuelCrunch.Play();
            if (collision.CompareTag("Terraforming Mat")) matterCrunch.Play();

            smokeEfx.Play();

            collision.gameObject.SetActive(false);
        }

    }
}
