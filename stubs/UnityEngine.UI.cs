// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems) components
// that the game sets: they hold their values, and nothing is drawn or read from input.

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Font font;
        public Color color;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Shadow : MonoBehaviour
    {
        public Color effectColor;
        public Vector2 effectDistance;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// Pixels a pointer moves before a drag starts; 10 unless set, as in Unity.
        /// </summary>
        public int pixelDragThreshold = 10;
    }
}
