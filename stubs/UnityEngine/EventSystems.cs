// Stand-in for Unity's UnityEngine.EventSystems (engine stand-in; see README).
// No event system runs here: the pointer handlers are called directly by whoever plays the user.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>Pointer movement since the last event, in screen pixels.</summary>
        public Vector2 delta { get; set; }
    }

    public interface IPointerEnterHandler
    {
    }

    public interface IPointerExitHandler
    {
    }

    public interface IPointerDownHandler
    {
    }

    public interface IPointerUpHandler
    {
    }

    public interface IPointerClickHandler
    {
    }

    public class StandaloneInputModule : MonoBehaviour
    {
    }
}
