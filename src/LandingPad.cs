/*
 * While the player stays in the trigger, moves refuelRate of fuel from the linked tank to the
 * player's PlayerFuel every 0.1 seconds, with a sound playing.
 */
using UnityEngine;
using System.Collections;

public class LandingPad : MonoBehaviour
{
    public float refuelRate = 10;
    public FuelTank fuelTank;

    private bool playerDocked;
    private PlayerFuel playerFuel;
    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerFuel = collision.GetComponent<PlayerFuel>();
            playerDocked = true;
            // Refuelling starts only on entry, so fuel reaching an empty tank later is not drawn
            // until the player re-enters.
            if (!fuelTank.IsEmpty())
                StartCoroutine(RefuelCoroutine());
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            audioSource.Stop();
            StopAllCoroutines();
            playerDocked = false;
        }
    }

    IEnumerator RefuelCoroutine()
    {
        Debug.Log("Refuel started.");
        audioSource.Play();
        while (true)
        {
            yield return new WaitForSeconds(.1f);

            if (!playerDocked)
                break;

            float amount = fuelTank.TakeFuel(refuelRate);
            // Stops once the tank gives nothing or Refuel returns false; fuel taken in that tick
            // stays out of the tank.
            if (amount == 0 || !playerFuel.Refuel(amount))
            {
                break;
            }

        }

        audioSource.Stop();
        Debug.Log("Refuel stopped.");
    }
}
