using System;
using UnityEngine;

public class PlanetTerraforming : MonoBehaviour
{
    public static event Action OnTerraformingComplete = () => { };

    [SerializeField] private int goal = 100;
    [SerializeField] private Transform biomatterMask;
    [SerializeField] private int currentLevel;

    private void Awake()
    {
        // Static events survive scene reloads, so clearing here drops handlers from destroyed
        // objects of an earlier scene.
        OnTerraformingComplete = () => { };
    }

    private void Start()
    {
        Funnel.OnMaterialAdded += AddLevel;
    }

    private void AddLevel(int amount)
    {
        // After the win the level stays far negative and the mask keeps its full size.
        if (currentLevel < 0)
            return;

        currentLevel += amount;

        //Update biomatter
        Vector3 scale = biomatterMask.localScale;
        // Mask scale grows linearly with progress, e.g. 50 of goal 100 gives half size.
        scale.x = (float)currentLevel / goal;
        scale.y = (float)currentLevel / goal;
        biomatterMask.localScale = scale;

        //Win event
        if (currentLevel >= goal)
        {
            OnTerraformingComplete();
            // Pushing the level far negative keeps later additions from reaching the goal again,
            // so the win fires once.
            currentLevel = int.MinValue;
        }
    }

}
