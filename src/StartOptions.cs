/*
 * Drives the Start button: music fades down when a new loop is set, then either a colour overlay
 * fades in while another scene loads halfway through, or the menu fades out and play continues in
 * this scene. MenuSettings supplies fade time, colour and target, while ShowPanels and PlayMusic
 * on the same object hide panels and handle music.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartOptions : MonoBehaviour
{
    public MenuSettings menuSettingsData;
    public int sceneToStart = 1;
    [HideInInspector]
    public bool inMainMenu = true;
    public bool changeScenes;
    public bool changeMusicOnStart;
    public CanvasGroup fadeOutImageCanvasGroup;
    public Image fadeImage;
    [HideInInspector]
    public AnimationClip fadeAlphaAnimationClip;

    private PlayMusic playMusic;
    private ShowPanels showPanels;
    private CanvasGroup menuCanvasGroup;

    private float fastFadeIn = .01f;

    void Awake()
    {
        showPanels = GetComponent<ShowPanels>();
        playMusic = GetComponent<PlayMusic>();
        menuCanvasGroup = GetComponent<CanvasGroup>();
        fadeImage.color = menuSettingsData.sceneChangeFadeColor;
    }

    //Activates when the Start button is clicked
    public void StartButtonClicked()
    {
        if (menuSettingsData.musicLoopToChangeTo != null)
        {
            playMusic.FadeDown(menuSettingsData.menuFadeTime);
        }

        // A nextSceneIndex of 0 means stay in this scene; any other value leads to loading
        // sceneToStart.
        if (menuSettingsData.nextSceneIndex != 0)
        {
            // With menuFadeTime 2, the load runs at 1 second while the overlay is still fading in.
            Invoke("LoadDelayed", menuSettingsData.menuFadeTime / 2);
            StartCoroutine(FadeCanvasGroupAlpha(0f, 1f, fadeOutImageCanvasGroup));
        }
        else
        {
            StartGameInScene();
        }
    }

    void OnEnable()
    {
        // Subscribed only while enabled, so a disabled menu stops reacting to scene loads.
        SceneManager.sceneLoaded += SceneWasLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= SceneWasLoaded;
    }

    void SceneWasLoaded(Scene scene, LoadSceneMode mode)
    {
        if (menuSettingsData.musicLoopToChangeTo != null)
        {
            playMusic.PlayLevelMusic();
        }
    }

    /// <summary>
    /// Called by name through Invoke, so the method name must match that string.
    /// </summary>
    public void LoadDelayed()
    {
        inMainMenu = false;
        showPanels.HideMenu();
        SceneManager.LoadScene(sceneToStart);
    }

    public void StartGameInScene()
    {
        inMainMenu = false;

        if (menuSettingsData.musicLoopToChangeTo != null)
        {
            // The new loop starts once the menu fade-out has had its full time.
            Invoke("PlayNewMusic", menuSettingsData.menuFadeTime);
        }

        StartCoroutine(FadeCanvasGroupAlpha(1f, 0f, menuCanvasGroup));
    }

    //Fades canvasGroupToFadeAlpha out, and back in unless it is the menu
    public IEnumerator FadeCanvasGroupAlpha(float startAlpha, float endAlpha, CanvasGroup canvasGroupToFadeAlpha)
    {
        // Alpha moves from start to end over menuFadeTime, e.g. fade 1 from 0 to 1 gives 0.25 at
        // 0.25 s; Lerp clamps, so the last frame lands exactly on endAlpha.
        float elapsedTime = 0f;
        float totalDuration = menuSettingsData.menuFadeTime;
        while (elapsedTime < totalDuration)
        {
            elapsedTime += Time.deltaTime;
            float newAlpha = Mathf.Lerp(startAlpha, endAlpha, elapsedTime / totalDuration);
            canvasGroupToFadeAlpha.alpha = newAlpha;
            yield return null;
        }


        elapsedTime = 0f;
        totalDuration = menuSettingsData.menuFadeTime;
        // Groups other than the menu fade back over the same time; the menu is skipped so it stays
        // faded out.
        while (canvasGroupToFadeAlpha != menuCanvasGroup && elapsedTime < totalDuration)
        {
            elapsedTime += Time.deltaTime;
            float newAlpha = Mathf.Lerp(endAlpha, startAlpha, elapsedTime / totalDuration);
            canvasGroupToFadeAlpha.alpha = newAlpha;
            yield return null;
        }

        // After the fades, panels are hidden and the faded group's object is deactivated.
        showPanels.HideMenu();

        canvasGroupToFadeAlpha.gameObject.SetActive(false);
        Debug.Log("Coroutine done. Game started in same scene! Put your game starting stuff here.");
    }

    /// <summary>
    /// Also called by name through Invoke, so renaming it breaks the delayed music start.
    /// </summary>
    public void PlayNewMusic()
    {
        playMusic.FadeUp(fastFadeIn);
        playMusic.PlaySelectedMusic(menuSettingsData.musicLoopToChangeTo);
    }
}
