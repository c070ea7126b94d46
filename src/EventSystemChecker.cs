/*
 * Ensures each loaded scene has an EventSystem: the hook is registered before the first scene
 * loads, and after every load it reuses one found in the scene or builds one with a forced
 * standalone input module, storing it for menus.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class EventSystemChecker : MonoBehaviour
{
    public static EventSystem menuEventSystem;

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void InitSceneCallback()
    {
        SceneManager.sceneLoaded += SceneWasLoaded;
    }

    public static void SceneWasLoaded(Scene scene, LoadSceneMode mode)
    {
        menuEventSystem = FindObjectOfType<EventSystem>();
        if (menuEventSystem == null)
        {
            GameObject eventSystem = new GameObject("EventSystem");
            menuEventSystem = eventSystem.AddComponent<EventSystem>();
            eventSystem.AddComponent<StandaloneInputModule>().forceModuleActive = true;
        }
    }
}
