// Stand-in for Unity's UnityEngine.UI layout components: LayoutElement, HorizontalLayoutGroup,
// AspectRatioFitter (engine stand-in; see README). No layout is computed; they hold their values.

namespace UnityEngine.UI
{
    public class LayoutElement : MonoBehaviour
    {
        public float minHeight { get; set; } = -1f;
        public float preferredHeight { get; set; } = -1f;
    }

    public class HorizontalLayoutGroup : MonoBehaviour
    {
    }

    public class AspectRatioFitter : MonoBehaviour
    {
        public enum AspectMode
        {
            HeightControlsWidth
        }

        public AspectMode aspectMode { get; set; }
        public float aspectRatio { get; set; } = 1f;
    }
}
