/*
 * Caches its Image and sets its colour from the shared skin data's panel colour whenever the base
 * skinning runs.
 */
using UnityEngine;
using UnityEngine.UI; 

[RequireComponent(typeof(Image))]
public class FlexibleUIImage : FlexibleUI {

    private Image image;

    void Awake()
    {
        image = GetComponent<Image>();

        Initialize();
    }

    protected override void OnSkinUI()
    {
        base.OnSkinUI();

       image.color = flexibleUIData.imageColor;
    }
}
