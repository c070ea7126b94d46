/*
 * Stores fuel the funnel delivers, capped at maxFuel, and hands it out on request, for example to
 * the landing pad. After every change it rescales the gauge and lights up to three lamps.
 */
using UnityEngine;

public class FuelTank : MonoBehaviour
{
    private float currentFuel;
    public int maxFuel = 100;

    public Transform fuelGauge;
    public GameObject light1, light2, light3;

    private void Start()
    {
        Funnel.OnFuelAdded += AddFuel;
    }

    private void AddFuel(int amount)
    {
        // Overflow is discarded: 90 plus 30 with maxFuel 100 leaves 100.
        currentFuel += amount;
        if (currentFuel > maxFuel)
            currentFuel = maxFuel;

        UpdateGauge();

    }

    /// <summary>
    /// Returns what was actually removed: asking 10 from a tank holding 4 returns 4 and empties it.
    /// </summary>
    public float TakeFuel(float desiredAmount)
    {
        if (currentFuel >= desiredAmount)
        {
            currentFuel -= desiredAmount;
            UpdateGauge();
            return desiredAmount;
        }
        else
        {
            float suppliedAmount = currentFuel;
            currentFuel = 0;
            UpdateGauge();
            return suppliedAmount;
        }
    }

    public bool IsEmpty()
    {
        return currentFuel <= 0;
    }


    void UpdateGauge()
    {
        Vector3 gaugeScale = fuelGauge.localScale;
        // Gauge height is the filled fraction, e.g. 50 of 100 gives 0.5; the float currentFuel
        // keeps the division fractional.
        gaugeScale.y = currentFuel / maxFuel;
        fuelGauge.localScale = gaugeScale;

        // All three lamps when full, two from two-thirds, one from a third, none below that.
        if (currentFuel >= maxFuel)
        {
            light1.SetActive(true);
            light2.SetActive(true);
            light3.SetActive(true);
        }
        else if (currentFuel >= maxFuel * (.666f))
        {
            light1.SetActive(true);
            light2.SetActive(true);
            light3.SetActive(false);
        }
        else if (currentFuel >= maxFuel / 3f)
        {
            light1.SetActive(true);
            light2.SetActive(false);
            light3.SetActive(false);
        }
        else
        {
            light1.SetActive(false);
            light2.SetActive(false);
            light3.SetActive(false);
        }
    }
}
