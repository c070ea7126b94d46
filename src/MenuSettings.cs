using UnityEngine;

[CreateAssetMenu(menuName = "Menu Settings")]
public class MenuSettings : ScriptableObject
{
    public Color sceneChangeFadeColor = Color.black;
    public AudioClip musicLoopToChangeTo;
    public float menuFadeTime = 1f;
    public int nextSceneIndex = 1;
}
