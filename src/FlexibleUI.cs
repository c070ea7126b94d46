using UnityEngine;

/// <summary>
/// Base of the skinned UI parts; each applies its share of the shared FlexibleUIData skin.
/// </summary>
public class FlexibleUI : MonoBehaviour
{
    public FlexibleUIData flexibleUIData;

    protected virtual void OnSkinUI()
    {

    }

    public void Initialize()
    {
        OnSkinUI();
    }
}
