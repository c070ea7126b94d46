/*
 * Plays the ship through commands, placed rocks and stepped frames, and checks thrust, fuel burn,
 * grabbing, collision cost, gravity, the planet arrow and the camera. Each test starts a fresh
 * game, then alternates actions and assertions. The fuel checks chain, so each expected value
 * starts from the previous one.
 */
using UnityEngine;
using Xunit;

public class ShipTests
{
    /// <summary>
    /// A thruster counts as firing only when both its particle system and its audio source are
    /// playing.
    /// </summary>
    static bool Playing(string part)
    {
        return Play.Get(part).GetComponent<ParticleSystem>().isPlaying && Play.Get(part).GetComponent<AudioSource>().isPlaying;
    }

    [Fact]
    public void KeysThrustTurnAndReverseTheShipBurningFuel()
    {
        Play.Game();
        Transform ship = Play.Ship.transform;
        Rigidbody2D body = Play.Ship.GetComponent<Rigidbody2D>();

        Example.Command("down 10");
        Assert.True(body.velocity.y < 0);
        Assert.True(Playing("Left Thrust") && Playing("Right Thrust") && !Playing("Rear Thrust"));
        // 100 - 10 * 2 * 0.5 * 0.02 works out to 99.8, which the up check below starts from.
        Assert.Equal(100 - 10 * 2 * 0.5f * 0.02f, Play.ShipFuel, 2);
        // With no command for one frame, the side thrusters must stop.
        Play.Frames(1);
        Assert.False(Playing("Left Thrust") || Playing("Right Thrust"));

        Example.Command("up 20");
        Assert.True(body.velocity.y > 0);
        Assert.True(Playing("Rear Thrust"));
        // 99.8 - 20 * 0.02 gives 99.4 for the rear thruster burn.
        Assert.Equal(99.8f - 20 * 0.02f, Play.ShipFuel, 2);
        Play.Frames(1);
        Assert.False(Playing("Rear Thrust"));

        Example.Command("left 10");
        Assert.True(ship.up.x < 0);
        Assert.True(Playing("Right Thrust") && !Playing("Left Thrust"));
        // 99.4 - 10 * 0.5 * 0.02 gives 99.3.
        Assert.Equal(99.4f - 10 * 0.5f * 0.02f, Play.ShipFuel, 2);

        Example.Command("right 30");
        Assert.True(body.angularVelocity < 0);
        Assert.True(Playing("Left Thrust") && !Playing("Right Thrust"));
    }

    [Fact]
    public void FireGrabsTheRockAtTheForkAndFireAgainLetsItGoWithTheShipsVelocity()
    {
        Play.Game();
        GameObject ship = Play.Ship;
        // The rock starts half a unit above the fork center, so the first fire can grab it.
        GameObject rock = Play.Rock("Fuel", Play.Get("Fork Center").transform.position + new Vector3(0, 0.5f));
        Example.Command("fire");
        Assert.True(ship.GetComponent<Animator>().GetBool("arm"));
        // A grabbed rock is parented to the ship with its physics off, so it follows the ship.
        Assert.Same(ship.transform, rock.transform.parent);
        Assert.False(rock.GetComponent<Rigidbody2D>().simulated);
        Assert.Equal("Grabbed Asteroid", Play.Get("Fork").GetComponent<AudioSource>().clip.name);

        Vector3 offset = rock.transform.position - ship.transform.position;
        Example.Command("up 20");
        // The offset must stay exactly the same while the ship thrusts.
        Assert.Equal(offset, rock.transform.position - ship.transform.position);

        Example.Command("fire");
        Assert.False(ship.GetComponent<Animator>().GetBool("arm"));
        Assert.Null(rock.transform.parent);
        Assert.True(rock.GetComponent<Rigidbody2D>().simulated);
        // On release the rock keeps the ship's velocity instead of stopping.
        Assert.Equal(ship.GetComponent<Rigidbody2D>().velocity, rock.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void RockHitsCostTheSpeedsTimesTheirMultipliersAndThePadCostsNothing()
    {
        Play.Game();
        GameObject ship = Play.Ship;
        PlayerFuel fuel = ship.GetComponent<PlayerFuel>();
        AudioSource hit = ship.GetComponent<AudioSource>();
        fuel.playerDamageMultiplier = 2;
        fuel.asteroidDamageMultiplier = 3;
        Play.Place(ship, ship.transform.position, new Vector2(1, 0));
        Play.Rock("Asteroid", ship.transform.position + new Vector3(0, 1.2f), new Vector2(0, -2));
        Play.Frames(1);
        // The ship moves at 1 and the rock at 2, so the cost is 1 * 2 + 2 * 3 = 8 and fuel falls
        // to 92.
        Assert.Equal(100 - (1 * 2 + 2 * 3), Play.ShipFuel, 2);
        Assert.True(ship.GetComponent<Animator>().GetBool("damaged") && hit.isPlaying);
        Assert.Equal(1, hit.volume);

        fuel.playerDamageMultiplier = 1;
        fuel.asteroidDamageMultiplier = 1;
        Play.Place(ship, ship.transform.position);
        Play.Rock("Asteroid", ship.transform.position + new Vector3(0, -1.2f), new Vector2(0, 0.5f));
        Play.Frames(1);
        // With the ship at rest and both multipliers at 1, only the rock's speed of 0.5 counts, so
        // 92 - 0.5 = 91.5.
        Assert.Equal(91.5f, Play.ShipFuel, 2);
        // Here the hit volume is 0.5, matching the rock's speed.
        Assert.Equal(0.5f, hit.volume);

        Play.Place(ship, Play.Get("Landing Pad").transform.position, new Vector2(1, 0));
        Play.Frames(1);
        // Touching the landing pad at speed 1 leaves fuel unchanged.
        Assert.Equal(91.5f, Play.ShipFuel, 2);
    }

    [Fact]
    public void ThePlanetPullsBodiesInItsWellAndTheShipHarder()
    {
        Play.Game();
        Play.Place(Play.Ship, new Vector3(10, 0));
        Rigidbody2D rock = Play.Rock("Fuel", new Vector3(-10, 0)).GetComponent<Rigidbody2D>();
        Rigidbody2D outside = Play.Rock("Fuel", new Vector3(-20, 0)).GetComponent<Rigidbody2D>();
        Play.Frames(10);
        Vector2 ship = Play.Ship.GetComponent<Rigidbody2D>().velocity;
        // The ship and the rock sit 10 units on opposite sides of the origin, so each must move
        // toward the other.
        Assert.True(ship.x < 0 && rock.velocity.x > 0);
        // At equal distances, the ship must gain 1.5 times the rock's speed.
        Assert.Equal(1.5f, ship.magnitude / rock.velocity.magnitude, 3);
        // The rock 20 units out is beyond the pull and must stay at rest.
        Assert.Equal(Vector2.zero, outside.velocity);
    }

    [Fact]
    public void TheArrowPointsAtThePlanetFromAfarAndHidesNearIt()
    {
        Play.Game();
        Transform arrow = Play.Get("Arrow").transform;
        SpriteRenderer sprite = Play.Get("Arrow Sprite").GetComponent<SpriteRenderer>();
        Assert.True(sprite.enabled);
        // The arrow's up must be the negated direction of its position, so it points at the world
        // origin.
        Assert.True((arrow.up + arrow.position.normalized).magnitude < 0.001f);

        Play.Place(Play.Ship, new Vector3(8, 0));
        Play.Frames(2);
        Assert.False(sprite.enabled);
        Play.Place(Play.Ship, new Vector3(30, 0));
        Play.Frames(2);
        Assert.True(sprite.enabled);
    }

    [Fact]
    public void TheCameraKeepsTheShipsXAndY()
    {
        Play.Game();
        Example.Command("up 20");
        Example.Command("left 20");
        Vector3 ship = Play.Ship.transform.position;
        // The camera keeps the ship's x and y but stays at z = -10.
        Assert.Equal(new Vector3(ship.x, ship.y, -10), Play.Get("Main Camera").transform.position);
    }
}
