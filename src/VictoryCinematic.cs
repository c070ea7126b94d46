/*
 * When terraforming completes, shows the victory object, silences the music through the mixer and
 * glides this object to (0, 0, -10).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class VictoryCinematic : MonoBehaviour
{
    private Vector3 planet = Vector3.zero;
    [SerializeField] private GameObject victoryObject;
    [SerializeField] private AudioMixer audioMixer;
    private float lerpSpeed = 500f;
    private Transform myTransform;

    void Start()
    {
        PlanetTerraforming.OnTerraformingComplete += StartCinematic;
        myTransform = transform;

        planet.z = -10f;
    }

    private void StartCinematic()
    {
        Debug.Log("Cinematic started");
        StartCoroutine(LerpCoroutine());
        victoryObject.SetActive(true);
        
        audioMixer.SetFloat("musicVol", -80f); //Dampen bg music
    }

    private IEnumerator LerpCoroutine()
    {
        float t = 0;
        // Each frame lerps from the current position by a t that grows by 1/500, so the steps
        // shrink toward the target, and once t reaches 1 after about 500 frames the object lands
        // on it.
        while(myTransform.position != planet)
        {
            myTransform.position = Vector3.Lerp(transform.position, planet, t);
            t += 1 / lerpSpeed;
            yield return null;
        }
    }
}
