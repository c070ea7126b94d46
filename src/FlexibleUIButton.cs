/*
 * Caches its Button and applies the shared skin data's button colours whenever the base skinning
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Button))]
public class FlexibleUIButton : FlexibleUI
{

    private Button button;

    void Awake()
    {
        button = GetComponent<Button>();

        Initialize();
    }

    protected override void OnSkinUI()
    {
        base.OnSkinUI();

        button.colors = flexibleUIData.buttonColorBlock;
    }

}
