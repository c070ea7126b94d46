/*
 * Asset holding one UI skin: panel colour, slider and button colour blocks, and text font and
 * colour, read by the FlexibleUI components.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Flexible UI Data")]
public class FlexibleUIData : ScriptableObject
{
    
    //Colors
    [Header("Panel Color")]
    public Color imageColor;

    [Header("Slider Colors")]
    public ColorBlock sliderColorBlock;

    [Header("Button Colors")]
    public ColorBlock buttonColorBlock;

    [Header("Text Attributes")]
    public Font font;
    public Color textColor;

}
