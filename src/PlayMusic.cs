using UnityEngine;
using System.Collections;

public class PlayMusic : MonoBehaviour
{
    public AudioClip menuMusic;

    private AudioSource musicSource;
    private MenuSettings menuSettingsData;

    void Awake()
    {
        musicSource = GetComponent<AudioSource>();
        menuSettingsData = GetComponent<StartOptions>().menuSettingsData;
    }

    void Start()
    {
        PlaySelectedMusic(menuMusic);
    }

    public void PlaySelectedMusic(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.loop = true;
        musicSource.Play();
    }

    /// <summary>
    /// The Start button faded the music down before the load, so the level loop fades back up.
    /// </summary>
    public void PlayLevelMusic()
    {
        PlaySelectedMusic(menuSettingsData.musicLoopToChangeTo);
        FadeUp(menuSettingsData.menuFadeTime);
    }

    public void FadeUp(float fadeTime)
    {
        StopAllCoroutines();
        StartCoroutine(FadeVolume(1f, fadeTime));
    }

    public void FadeDown(float fadeTime)
    {
        StopAllCoroutines();
        StartCoroutine(FadeVolume(0f, fadeTime));
    }

    IEnumerator FadeVolume(float endVolume, float fadeTime)
    {
        float startVolume = musicSource.volume;
        float elapsedTime = 0f;
        while (elapsedTime < fadeTime)
        {
            elapsedTime += Time.deltaTime;
            musicSource.volume = Mathf.Lerp(startVolume, endVolume, elapsedTime / fadeTime);
            yield return null;
        }
    }
}
