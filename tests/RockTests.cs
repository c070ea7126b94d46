using System.Linq;
using UnityEngine;
using Xunit;

public class RockTests
{
    [Fact]
    public void SpawnersPutTenRocksEachOnTheEdgesDriftingInwardUntilTheCap()
    {
        Play.Game();
        foreach (string kind in new[] { "Asteroid", "Fuel", "Terraforming Mat" })
        {
            Asteroid[] rocks = Object.FindObjectsOfType<Asteroid>().Where(r => r.CompareTag(kind)).ToArray();
            Assert.Equal(10, rocks.Length);
            foreach (Asteroid rock in rocks)
            {
                Vector3 position = rock.transform.position;
                Rigidbody2D body = rock.GetComponent<Rigidbody2D>();
                Assert.InRange(System.Math.Max(System.Math.Abs(position.x), System.Math.Abs(position.y)), 49.5f, 50f);
                Assert.True(body.velocity.x * position.x + body.velocity.y * position.y < 0);
                Assert.NotEqual(0, body.angularVelocity);
            }
            Play.Get(kind + " Pool").GetComponent<AsteroidSpawner>().Set("maximumAsteroids", 29);
        }
        Assert.Equal(30, DespawnOutOfBounds.asteroidCount);

        Play.Frames(150);
        Assert.Equal(30, DespawnOutOfBounds.asteroidCount);
        Object.FindObjectOfType<Asteroid>().gameObject.SetActive(false);
        Assert.Equal(29, DespawnOutOfBounds.asteroidCount);
        Play.Frames(1);
        Assert.Equal(30, DespawnOutOfBounds.asteroidCount);
    }

    [Fact]
    public void RocksLeavingTheMapGoBackToThePool()
    {
        Play.Game();
        GameObject rock = Object.FindObjectOfType<Asteroid>().gameObject;
        Play.Place(rock, new Vector3(20, 50));
        Play.Frames(1);
        Assert.True(rock.activeSelf);

        Play.Place(rock, new Vector3(20, 50.1f));
        Play.Frames(1);
        Assert.False(rock.activeSelf);
        Assert.Equal(29, DespawnOutOfBounds.asteroidCount);
        Assert.Same(rock, Play.Get(rock.tag + " Pool").GetComponent<ObjectPool>().GetAvailableObject());
    }

    [Fact]
    public void HitsSmokeRemovalsPlayTheirTagsEffectAndThePlanetRemovesRocks()
    {
        Play.Game();
        Play.Rock("Asteroid", new Vector3(-30, -20));
        Play.Rock("Fuel", new Vector3(-28.5f, -20));
        Play.Frames(1);
        ParticleSystem[] smoke = Object.FindObjectsOfType<ParticleSystem>().Where(p => p.name == "Smoke Effect(Clone)" && p.transform.position.y == -20).ToArray();
        Assert.Equal(new[] { -29f, -29.5f }, smoke.Select(p => p.transform.position.x).OrderByDescending(x => x));
        Assert.All(smoke, p => Assert.True(p.isPlaying));

        GameObject fuel = Play.Rock("Fuel", new Vector3(30, -30));
        fuel.SetActive(false);
        ParticleSystem effect = Object.FindObjectsOfType<ParticleSystem>().Single(p => p.name == "Fuel Destruction(Clone)");
        Assert.Equal(new Vector3(30, -30), effect.transform.position);
        Assert.True(effect.isPlaying && effect.GetComponent<AudioSource>().isPlaying);

        GameObject asteroid = Play.Rock("Asteroid", new Vector3(5.5f, 0));
        GameObject slow = Play.Rock("Fuel", new Vector3(-5.5f, 0), new Vector2(0.5f, 0));
        GameObject fast = Play.Rock("Terraforming Mat", new Vector3(0, 5.5f), new Vector2(0, -2));
        Play.Frames(1);
        Assert.False(asteroid.activeSelf);
        Assert.True(slow.activeSelf);
        Assert.False(fast.activeSelf);
    }

    [Fact]
    public void ARockCountsHitsOnNewObjectsOnlyAndGoesPastItsCap()
    {
        Play.Game();
        GameObject rock = Play.Rock("Asteroid", new Vector3(-30, 30));
        rock.GetComponent<Asteroid>().Set("maxCollisions", 1);
        GameObject first = Play.Rock("Asteroid", new Vector3(-28.5f, 30));
        Play.Frames(1);
        Assert.True(rock.activeSelf);

        Play.Place(first, new Vector3(-25, 30));
        Play.Frames(1);
        Play.Place(first, new Vector3(-28.5f, 30));
        Play.Frames(1);
        Assert.True(rock.activeSelf);

        Play.Rock("Asteroid", new Vector3(-31.5f, 30));
        Play.Frames(1);
        Assert.False(rock.activeSelf);
    }
}
