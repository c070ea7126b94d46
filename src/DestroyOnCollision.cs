/*
 * Disables whatever hits this object except the player: asteroids always, other bodies only when
 * their speed exceeds destoyAboveVelocity.
 */
using UnityEngine;

public class DestroyOnCollision : MonoBehaviour
{
    public float destoyAboveVelocity = 1;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
            return;

        if (collision.gameObject.CompareTag("Asteroid"))
        {
            collision.gameObject.SetActive(false);
            return;
        }

        // Objects without a Rigidbody2D are left alone.
        if (collision.rigidbody != null)
        {
            if (collision.rigidbody.velocity.magnitude > destoyAboveVelocity)
            {
                collision.gameObject.SetActive(false);
            }
        }
    }
}
