/*
 * Wraps Application.Quit in a public instance method that others can call.
 */
using UnityEngine;

public class QuitApplication : MonoBehaviour
{

    public void Quit()
    {
        Application.Quit();
    }

}
