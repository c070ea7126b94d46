/*
 * Caches its Slider and copies the skin data's slider colour block onto it whenever the base
 * skinning runs.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class FlexibleUISlider : FlexibleUI
{

    private Slider slider;

    void Awake()
    {
        slider = GetComponent<Slider>();

        Initialize();
    }

    protected override void OnSkinUI()
    {
        base.OnSkinUI();

        slider.colors = flexibleUIData.sliderColorBlock;
    }

}
