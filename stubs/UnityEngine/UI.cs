// Stand-in for the Unity engine (not Unity itself): UnityEngine.UI widgets keep their state;
// a host sets a toggle or presses a button by calling the handler the scene wires to it.
namespace UnityEngine
{
    public sealed class RectOffset { public int right; }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public sealed class Text : Graphic
    {
        public string text = "";
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0f, 1f); }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public sealed class Button : Selectable { }

    public sealed class Toggle : Selectable
    {
        public bool isOn;
    }

    public sealed class Slider : Selectable
    {
        internal float minValue = 0f, maxValue = 1f;
        float current;
        public float value { get => current; set => current = System.Math.Clamp(value, minValue, maxValue); }
    }

    public sealed class HorizontalLayoutGroup : Behaviour
    {
        public RectOffset padding = new RectOffset();
    }
}
