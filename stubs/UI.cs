// Stand-in for Unity's UI package (UnityEngine.UI): buttons, texts, images, sliders and the layout
// group, as plain components; nothing is drawn. Taps come from the host.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
        public int fontSize = 14;
        public Color color = Color.black;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : MonoBehaviour
    {
        float current, min, max = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float minValue { get { return min; } set { min = value; this.value = current; } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }

        // Kept within the range; listeners hear of a change.
        public float value
        {
            get { return current; }
            set
            {
                float v = System.Math.Clamp(value, min, System.Math.Max(min, max));
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class VerticalLayoutGroup : MonoBehaviour { }
}
