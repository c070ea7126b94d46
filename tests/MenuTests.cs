using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartFadesTheMenuOutAndLoadsTheGameWithTheLevelLoop()
    {
        Play.Menu();
        GameObject menu = Play.Get("Menu");
        AudioSource music = menu.GetComponent<AudioSource>();
        Assert.Equal("Menu Music", music.clip.name);

        Example.Command("start");
        Play.Frames(10);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(music.volume < 1);

        Play.Frames(100);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Play.Get("Fade Image").activeSelf);
        Assert.False(Play.Get("Menu Panel").activeSelf);
        Assert.Same(menu, Play.Get("Menu"));
        Assert.Equal("Level Loop", music.clip.name);
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal(1, music.volume);

        Play.Menu();
        Play.Get("Menu").GetComponent<StartOptions>().menuSettingsData.nextSceneIndex = 0;
        Example.Command("start");
        Play.Frames(55);
        Assert.Equal((0, 0f), (SceneManager.GetActiveScene().buildIndex, Play.Get("Menu").GetComponent<CanvasGroup>().alpha));
        Assert.False(Play.Get("Menu Panel").activeSelf);
    }

    [Fact]
    public void EveryLoadHasAnEventSystemAndAShownPanelSelectsItsFirstButton()
    {
        Play.Menu();
        EventSystem menuEvents = Object.FindObjectOfType<EventSystem>();
        Assert.Same(menuEvents, EventSystemChecker.menuEventSystem);
        GameObject panel = Play.Get("Menu Panel");
        panel.SetActive(false);
        panel.SetActive(true);
        Assert.Equal("Start Button", menuEvents.currentSelectedGameObject.name);

        Example.Command("start");
        Play.Frames(30);
        EventSystem gameEvents = Object.FindObjectOfType<EventSystem>();
        Assert.NotNull(gameEvents);
        Assert.NotSame(menuEvents, gameEvents);
        panel.SetActive(true);
        Assert.Equal("Start Button", gameEvents.currentSelectedGameObject.name);
    }

    [Fact]
    public void SlidersSetTheMixer()
    {
        Play.Menu();
        AudioMixer mixer = Play.Get("Options").GetComponent<SetAudioLevels>().mainMixer;
        Example.Command("music -20");
        Example.Command("sfx -10");
        mixer.GetFloat("musicVol", out float music);
        mixer.GetFloat("finalMusic", out float finalMusic);
        mixer.GetFloat("sfxVol", out float sfx);
        Assert.Equal((-20f, -20f, -10f), (music, finalMusic, sfx));
    }

    [Fact]
    public void QuitEndsTheRun()
    {
        Play.Menu();
        Assert.False(Application.hasQuit);
        Example.Command("quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void TheMenuCarriesTheSharedSkin()
    {
        Play.Menu();
        FlexibleUIData skin = Play.Get("Start Button").GetComponent<FlexibleUIButton>().flexibleUIData;
        Assert.Equal(skin.buttonColorBlock, Play.Get("Quit Button").GetComponent<Button>().colors);
        Assert.Equal(skin.sliderColorBlock, Play.Get("Music Slider").GetComponent<Slider>().colors);
        Assert.Equal(skin.imageColor, Play.Get("Menu Panel").GetComponent<Image>().color);
        Text label = Play.Get("Start Button Text").GetComponent<Text>();
        Assert.Equal((skin.textColor, skin.font), (label.color, label.font));
        Text title = Play.Get("Title").GetComponent<Text>();
        Assert.Equal(skin.textColor, title.color);
        Assert.Equal("Title Font", title.font.name);
    }
}
