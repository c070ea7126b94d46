/*
 * Treats fuel as the ship's health. Thrust events from PlayerMovement drain it each frame,
 * collisions drain it by impact speed, and Refuel adds it back. Every change goes through
 * UpdateGauge, which rescales the gauge, flags low fuel to the animator and ends the game at
 * empty. Once terraforming completes or the tank empties, the ship becomes invulnerable and no
 * further drains apply.
 */
using UnityEngine;

public class PlayerFuel : MonoBehaviour
{
    public Transform fuelGauge;

    public float mainConsumptionRate = 1f;
    public float sideThrusterConsumptionRate = 0.5f;
    public float maxFuel = 100f;
    public float lowFuelLevel = 10f;
    public float playerDamageMultiplier = 1f;
    public float asteroidDamageMultiplier = 1f;
    private float currentFuel;

    private Animator animator;
    private AudioSource audioSource;

    public LayerMask playerLayer;
    private Rigidbody2D rigidbody2D;
    public bool invulnerable = false;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
        rigidbody2D = GetComponent<Rigidbody2D>();

        PlayerMovement.OnMoveForward += ConsumeMainThrusterFuel;
        PlayerMovement.OnSideThrust += ConsumeSideThrusterFuel;

        currentFuel = maxFuel;

        PlanetTerraforming.OnTerraformingComplete += SetInvulnerable;
    }

    /// <summary>
    /// Clamps at maxFuel and returns false once the tank is full, or true while room remains: 95
    /// plus 10 with a max of 100 stores 100 and returns false.
    /// </summary>
    public bool Refuel(float amount)
    {
        currentFuel += amount;

        if (currentFuel >= maxFuel)
        {
            currentFuel = maxFuel;
            UpdateGauge();
            return false;
        }

        UpdateGauge();
        return true;
    }
    void ConsumeMainThrusterFuel()
    {
        if (!invulnerable)
            currentFuel -= mainConsumptionRate * Time.deltaTime;

        UpdateGauge();
    }

    void ConsumeSideThrusterFuel()
    {
        if (!invulnerable)
            currentFuel -= sideThrusterConsumptionRate * Time.deltaTime;
        
        UpdateGauge();
    }

    void TakeFuelDamage(float damage = 1f)
    {
        Debug.Log("Took " + damage + " damage");
        if (!invulnerable)
            currentFuel -= damage;
        UpdateGauge();
    }

    void SetInvulnerable()
    {
        invulnerable = true;
    }

    private void UpdateGauge()
    {
        //Low fuel change
        animator.SetBool("lowfuel", currentFuel < lowFuelLevel);


        //Update gauge
        Vector3 fuelGaugeScale = fuelGauge.localScale;
        // The gauge's full height is 0.88 of its scale, so 50 of 100 fuel gives a y scale of 0.44.
        fuelGaugeScale.y = (currentFuel / maxFuel) * 0.88f; //88% is full
        fuelGauge.localScale = fuelGaugeScale;

        //Empty tank event
        if (currentFuel <= 0)
        {
            GameObjectives.singleton.GameOver();
            // Setting invulnerable means no later drain takes fuel any lower after game over.
            SetInvulnerable();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Landing Pad"))
            return;

        if (collision.collider.IsTouchingLayers(playerLayer))
        {
            float totalDamage;
            if (collision.rigidbody != null)
            {
                // Damage adds the ship's speed and, when the other object has a rigidbody, that
                // object's speed, each scaled by its multiplier; a ship at 0.3 hitting an asteroid
                // at 0.4 takes 0.7 damage and plays the hit at 0.7 volume.
                totalDamage = (rigidbody2D.velocity.magnitude * playerDamageMultiplier) + (collision.rigidbody.velocity.magnitude * asteroidDamageMultiplier);
            }
            else
            {
                totalDamage = rigidbody2D.velocity.magnitude * playerDamageMultiplier;
            }
            animator.SetTrigger("damaged");
            if (totalDamage <= 1f)
            {
                audioSource.volume = totalDamage;
            }
            else
            {
                audioSource.volume = 1f;
            }
            audioSource.Play();
            TakeFuelDamage(totalDamage);
        }
    }
}
