/*
 * Drops rocks into the funnel and docks the ship on the landing pad, then checks tank fill, its
 * lights, biomatter growth and pad refuelling. The tank starts empty, and each fuel rock adds 25
 * up to a cap of 100. Refuelling moves fuel from the tank to a docked ship.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StationTests
{
    static Vector3 Funnel => Play.Get("Funnel").transform.position;
    static Vector3 Pad => Play.Get("Landing Pad").transform.position;

    [Fact]
    public void TheFunnelFillsTheTankUpToItsCapLightingItAndGrowsTheBiomatter()
    {
        Play.Game();
        FuelTank tank = Play.Get("Fuel Tank").GetComponent<FuelTank>();
        // Fills of 25, 50, 75, 100 and a capped 100 should light 0, 1, 2, 3 and 3 lights.
        int[] lightsLit = { 0, 1, 2, 3, 3 };
        for (int i = 0; i < lightsLit.Length; i++)
        {
            GameObject rock = Play.Rock("Fuel", Funnel);
            Play.Frames(1);
            // A rock that enters the funnel is deactivated within one frame.
            Assert.False(rock.activeSelf);
            Assert.Equal(System.Math.Min(25 * (i + 1), 100), Play.TankFuel, 2);
            Assert.Equal(lightsLit[i], new[] { tank.light1, tank.light2, tank.light3 }.Count(l => l.activeSelf));
        }
        Assert.True(Play.Get("Fuel Crunch").GetComponent<ParticleSystem>().isPlaying);

        Play.Rock("Terraforming Mat", Funnel);
        Play.Frames(1);
        // A terraforming rock grows the biomatter mask to 0.2 in x and y.
        Assert.Equal(new Vector3(0.2f, 0.2f, 0), Play.Get("Biomatter Mask").transform.localScale);
    }

    [Fact]
    public void ThePadRefuelsTheDockedShipFromTheTankUntilTheTankIsEmpty()
    {
        Play.Game();
        Play.Hit(40);
        Play.Place(Play.Ship, Pad);
        // The tank is still empty, so twenty docked frames leave the ship at 60.
        Play.Frames(20);
        Assert.Equal(60, Play.ShipFuel, 2);

        Play.Place(Play.Ship, Pad + new Vector3(10, 0));
        Play.Rock("Fuel", Funnel);
        // One fuel rock puts 25 in the tank while the ship waits off the pad.
        Play.Frames(1);
        Play.Place(Play.Ship, Pad);
        Play.Frames(8);
        // After eight frames, 10 has moved from the tank to the ship.
        Assert.Equal(70, Play.ShipFuel, 2);
        Assert.Equal(15, Play.TankFuel, 2);
        Assert.True(Play.Get("Landing Pad").GetComponent<AudioSource>().isPlaying);

        Play.Frames(20);
        Assert.Equal(85, Play.ShipFuel, 2);
        // The whole 25 has now moved, taking the ship to 85, and the pad sound stops with an empty
        // tank.
        Assert.Equal(0, Play.TankFuel, 2);
        Assert.False(Play.Get("Landing Pad").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void RefuelStopsWhenTheShipIsFullOrLeaves()
    {
        Play.Game();
        for (int i = 0; i < 3; i++)
        {
            Play.Rock("Fuel", Funnel);
            Play.Frames(1);
        }
        Play.Hit(12);
        Play.Place(Play.Ship, Pad);
        Play.Frames(30);
        // The ship fills to 100 and refuelling stops there.
        Assert.Equal(100, Play.ShipFuel, 2);
        Assert.Equal(55, Play.TankFuel, 2);

        Play.Place(Play.Ship, Pad + new Vector3(10, 0));
        Play.Hit(30);
        Play.Place(Play.Ship, Pad);
        Play.Frames(8);
        // Leaving after eight docked frames ends the transfer at +10, so the ship holds 80 and the
        // tank 45.
        Play.Place(Play.Ship, Pad + new Vector3(10, 0));
        Play.Frames(20);
        Assert.Equal(80, Play.ShipFuel, 2);
        Assert.Equal(45, Play.TankFuel, 2);
    }
}
