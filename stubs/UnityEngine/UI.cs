// Stands in for Unity's UI components: Text, Slider and Image.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public override string Shows() => $"text \"{text}\"";
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Unlike Unity, changing the bounds never re-clamps value.
        /// </summary>
        public float minValue;
        public float maxValue = 1;
        float current;
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
        public override string Shows() => $"slider {value:0.##} of {maxValue:0.##}";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
        public override string Shows() => $"image {color} {sprite?.name}";
    }
}
