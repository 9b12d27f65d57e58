// Stand-in for Unity's UI (UnityEngine.UI): the widgets keep what is set on them.
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour { public Sprite sprite; }

    public class Button : Behaviour { public bool interactable = true; }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1f;
        float current;
        /// <summary>Clamped to [minValue, maxValue], as in Unity.</summary>
        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }
}
