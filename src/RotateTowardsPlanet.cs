/*
 * Points this object at the planet while it is far away and hides the child arrow once within
 * distanceFromPlanet. A coroutine alternates between waiting to come close and waiting to move
 * away, toggling the arrow and the showing flag that Update checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateTowardsPlanet : MonoBehaviour
{
    public float distanceFromPlanet = 10f;
    [SerializeField] private Transform planet;
    private bool showing = true;
    private Transform myTransform;
    private SpriteRenderer arrow;

    void Start()
    {
        myTransform = transform;
        StartCoroutine(HideWhenFar());
        arrow = GetComponentInChildren<SpriteRenderer>();
    }

    void Update()
    {
        if(showing)
        {
            Vector3 lookPos = planet.position - myTransform.position;
            myTransform.up = lookPos.normalized;
        }
    }

    private IEnumerator HideWhenFar()
    {
        while(true)
        {
            // At exactly the threshold neither wait ends, so the current state holds.
            yield return new WaitUntil(() => (planet.position - myTransform.position).magnitude < distanceFromPlanet);
            arrow.enabled = false;
            showing = false;
            yield return new WaitUntil(() => (planet.position - myTransform.position).magnitude > distanceFromPlanet);
            showing = true;
            arrow.enabled = true;
        }
    }
}
