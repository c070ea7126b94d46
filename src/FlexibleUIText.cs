/*
 * Caches its Text and, when skinned, sets its colour from the skin data and its font too, but only
 * while useMainFont is on.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FlexibleUIText : FlexibleUI {

    public bool useMainFont = true;

    private Text text;

    void Awake()
    {
        text = GetComponent<Text>();

        Initialize();
    }

    protected override void OnSkinUI()
    {
        base.OnSkinUI();

        text.color = flexibleUIData.textColor;

        if(useMainFont)
        {
            text.font = flexibleUIData.font;
        }
    }
}
