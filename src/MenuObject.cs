/*
 * On enable, selects firstSelectedObject in the EventSystem stored by EventSystemChecker, skipping
 * it when none is stored yet.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuObject : MonoBehaviour
{
    public GameObject firstSelectedObject;

    public void SetFirstSelected()
    {
        EventSystemChecker.menuEventSystem.SetSelectedGameObject(firstSelectedObject);
    }

    public void OnEnable()
    {
        if (EventSystemChecker.menuEventSystem != null)
        {
            SetFirstSelected();
        }
    }
}
