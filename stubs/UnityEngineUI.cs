// Stand-in for the Unity engine's UI and event system, which these machines lack: texts, images and
// their rectangles, and the pointer events that the host delivers to the joystick. Nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectTransform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - rect.anchoredPosition.x, screenPoint.y - rect.anchoredPosition.y);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color32 color;
        public RectTransform rectTransform = new RectTransform();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

// Only imported by the game's scripts: placeholders, so that the namespaces exist.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.Events
{
    public class UnityEvent { }
}
