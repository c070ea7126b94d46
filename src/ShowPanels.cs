using UnityEngine;

public class ShowPanels : MonoBehaviour
{
    public GameObject menuPanel;

    public void HideMenu()
    {
        menuPanel.SetActive(false);
    }
}
