using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the start does and places objects the way play would.
/// </summary>
static class Play
{
    public static void Menu()
    {
        Example.Start();
        Frames(1);
    }

    public static void Game()
    {
        Example.Start();
        Example.Command("start");
        Frames(30);
    }

    public static void Frames(int count)
    {
        Example.Command("wait " + count);
    }

    public static GameObject Get(string name)
    {
        return Runtime.Find(name);
    }

    public static GameObject Ship => Get("Ship");

    public static float ShipFuel => Ship.GetComponent<PlayerFuel>().fuelGauge.localScale.y / 0.88f * 100;

    public static float TankFuel => Get("Fuel Tank").GetComponent<FuelTank>().fuelGauge.localScale.y * 100;

    /// <summary>
    /// Takes a rock of that kind from its spawner's pool, as the spawner does, and places it.
    /// </summary>
    public static GameObject Rock(string kind, Vector3 position, Vector2 velocity = default)
    {
        GameObject rock = Get(kind + " Pool").GetComponent<ObjectPool>().GetAvailableObject();
        rock.SetActive(true);
        Place(rock, position, velocity);
        return rock;
    }

    /// <summary>
    /// A rock falls on the still ship at that speed, reaching its centre in the next step.
    /// </summary>
    public static void Hit(float speed)
    {
        Rock("Asteroid", Ship.transform.position + new Vector3(0, speed * Time.deltaTime), new Vector2(0, -speed));
        Frames(1);
    }

    public static void Place(GameObject body, Vector3 position, Vector2 velocity = default)
    {
        body.transform.position = position;
        body.GetComponent<Rigidbody2D>().velocity = velocity;
    }
}
