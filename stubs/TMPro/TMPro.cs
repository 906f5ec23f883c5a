// Stand-in for TextMesh Pro (TMPro): text components holding their text; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { Left = 4097, Right = 4100 }

    public class TMP_Text : Graphic
    {
        public string text { get; set; } = "";
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.Left;
        public float lineSpacing { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
