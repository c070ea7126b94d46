/*
 * Exposes the scene's effect pools through a static singleton set in Awake, so rocks can fetch
 * them later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParticleEffects : MonoBehaviour
{
    public static ParticleEffects singleton;

    public ObjectPool smokeEffect;
    public ObjectPool asteroidDestruction;
    public ObjectPool fuelDestruction;
    public ObjectPool biomassDestruction;

    void Awake()
    {
        singleton = this;
    }


}
