using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EndTests
{
    static float MusicVolume()
    {
        Play.Get("Options").GetComponent<SetAudioLevels>().mainMixer.GetFloat("musicVol", out float volume);
        return volume;
    }

    [Fact]
    public void EmptyFuelEndsTheGameAndRestartLoadsItAgain()
    {
        Play.Game();
        GameObject ship = Play.Ship;
        Assert.False(Play.Get("Game Over").activeSelf);
        Play.Hit(150);
        Assert.True(Play.Get("Game Over").activeSelf);
        Assert.Equal(-80, MusicVolume());
        Assert.True(ship.GetComponent<Animator>().GetBool("die"));
        Example.Command("up 20");
        Assert.Equal(Vector2.zero, ship.GetComponent<Rigidbody2D>().velocity);

        Example.Command("restart");
        Play.Frames(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotSame(ship, Play.Ship);
        Assert.False(Play.Get("Game Over").activeSelf);
        Example.Command("up 20");
        Assert.True(Play.Ship.GetComponent<Rigidbody2D>().velocity.y > 0);
    }

    [Fact]
    public void TerraformingCompleteShowsTheVictoryOnceAndEndsPlay()
    {
        Play.Game();
        Vector3 funnel = Play.Get("Funnel").transform.position;
        GameObject victory = Play.Get("Victory");
        for (int i = 0; i < 4; i++)
        {
            Play.Rock("Terraforming Mat", funnel);
            Play.Frames(1);
        }
        Assert.False(victory.activeSelf);
        Play.Rock("Terraforming Mat", funnel);
        Play.Frames(1);
        Assert.True(victory.activeSelf);
        for (int i = 0; i < 7; i++)
        {
            Transform rocket = victory.transform.GetChild(i);
            Vector2 velocity = rocket.GetComponent<Rigidbody2D>().velocity;
            Assert.True(velocity.x * rocket.position.x + velocity.y * rocket.position.y > 0);
        }
        Assert.Equal(-80, MusicVolume());

        Example.Command("up 20");
        Play.Hit(10);
        Assert.Equal(Vector2.zero, Play.Ship.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(100, Play.ShipFuel, 2);

        Transform camera = Play.Get("Main Camera").transform;
        Vector3 planet = new Vector3(0, 0, -10);
        float distance = (camera.position - planet).magnitude;
        Play.Frames(10);
        Assert.InRange((camera.position - planet).magnitude, 0.1f, distance - 0.1f);
        Play.Frames(500);
        Assert.Equal(planet, camera.position);

        victory.SetActive(false);
        Play.Rock("Terraforming Mat", funnel);
        Play.Frames(1);
        Assert.False(victory.activeSelf);
        Assert.Equal(1, Play.Get("Biomatter Mask").transform.localScale.x);
    }

    [Fact]
    public void TheShootingStarSoundsEveryTenSecondsAndPartyAnimalsGetTheirOwnOffsets()
    {
        Play.Game();
        AudioSource star = Play.Get("Shooting Star").GetComponent<AudioSource>();
        for (int i = 0; i < 2; i++)
        {
            Play.Frames(480);
            Assert.False(star.isPlaying);
            Play.Frames(30);
            Assert.True(star.isPlaying);
            star.Stop();
        }

        Play.Get("Victory").SetActive(true);
        Play.Frames(1);
        float[] offsets = Object.FindObjectsOfType<PartyAnimalAnimOffset>().Select(a => a.GetComponent<Animator>().GetFloat("offset")).ToArray();
        Assert.Equal(2, offsets.Distinct().Count());
        Assert.All(offsets, offset => Assert.InRange(offset, 0, 1));
    }
}
