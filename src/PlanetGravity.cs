/*
 * Pulls every rigidbody inside this object's trigger toward it on each physics step. Trigger enter
 * and exit maintain the list of affected bodies. FixedUpdate then pushes each listed body toward
 * the planet, and the player uses its own strength.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlanetGravity : MonoBehaviour 
{
    public float gravStr = 1; 

    private float distance;
    private Vector3 vector;
    [SerializeField] private float playerGravStrength = 1.5f;
    private List<Rigidbody2D> objectsInGravityWell = new List<Rigidbody2D>();
    [SerializeField] private Rigidbody2D player;

    private void FixedUpdate()
    {
        foreach (Rigidbody2D rb in objectsInGravityWell)
        {
            if (rb != null)
            {
                // The offset's length equals the distance, so dividing the strength by the
                // distance leaves a force of constant size: at distance 4 with gravStr 1, the push
                // has size 1 at any range.
                vector = transform.position - rb.transform.position;
                distance = (rb.transform.position - transform.position).magnitude;

                //Player has stronger gravity
                if (rb == player)
                {
                    rb.AddForce(vector * (playerGravStrength / distance));
                }
                else
                {
                    rb.AddForce(vector * (gravStr / distance));
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Rigidbody2D rb = collision.GetComponent<Rigidbody2D>();

        if (rb != null)
        {
            objectsInGravityWell.Add(rb);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Rigidbody2D rb = collision.GetComponent<Rigidbody2D>();

        if (rb != null)
        {
            objectsInGravityWell.Remove(rb);
        }
    }
}
