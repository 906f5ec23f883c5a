// Stand-in for UnityEngine.UI (Unity UI): Graphic, Image, Selectable, Button, Slider, Toggle; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Material materialValue;

        public Color color { get; set; } = Color.white;

        /// <summary>Created on first use: a white material of this graphic's own.</summary>
        public Material material
        {
            get => materialValue ?? (materialValue = new Material { color = Color.white });
            set => materialValue = value;
        }
    }

    public class Image : Graphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }

        public void SetNativeSize() { }
    }

    public class Selectable : MonoBehaviour
    {
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }
}
