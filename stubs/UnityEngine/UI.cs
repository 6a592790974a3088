// Stand-in for UnityEngine.UI: Graphic, Image, RawImage, Button, Slider and CanvasScaler.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    /// <summary>Value between 0 and 1; setting value notifies onValueChanged when it changes.</summary>
    public class Slider : MonoBehaviour
    {
        private float current;

        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => current;
            set
            {
                value = Mathf.Clamp01(value);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        public void SetValueWithoutNotify(float input) => current = Mathf.Clamp01(input);

        public class SliderEvent : UnityEvent<float>
        {
        }
    }

    public class CanvasScaler : MonoBehaviour
    {
        /// <summary>
        /// The value is only stored, unlike Unity, which blends the canvas scale between screen
        /// width and height by it.
        /// </summary>
        public float matchWidthOrHeight;
    }
}
