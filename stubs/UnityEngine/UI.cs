// Stands in for the Unity engine's UI and event system: components that hold what is shown.
namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
    }

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public Font font;
    }

    public class Button : Behaviour
    {
        public ColorBlock colors;
    }

    public class Slider : Behaviour
    {
        public ColorBlock colors;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }

    public class StandaloneInputModule : Behaviour
    {
        public bool forceModuleActive;
    }
}
