/*
 * Hides its object at start and shows it again when the game ends, silencing the music mixer
 * channel.
 */
using UnityEngine;

public class ActivateOnGameOver : MonoBehaviour
{
    [SerializeField] UnityEngine.Audio.AudioMixer audioMixer;
	// Use this for initialization
	void Start ()
	{
		GameObjectives.OnGameOver += Activate;
		gameObject.SetActive(false);
    }

    private void Activate()
    {
        gameObject.SetActive(true);
        audioMixer.SetFloat("musicVol", -80);
    }
}
