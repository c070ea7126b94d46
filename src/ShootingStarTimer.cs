using UnityEngine;

public class ShootingStarTimer : MonoBehaviour
{
    public float time = 10f;
    private AudioSource audio;

    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
        // First play after time seconds, then every time seconds.
        InvokeRepeating("PlaySound", time, time);
    }

    private void PlaySound()
    {
        audio.Play();
    }
}
