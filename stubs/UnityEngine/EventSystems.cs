// Stand-in for UnityEngine.EventSystems: the EventSystem (nothing to raycast against, so
// RaycastAll finds nothing), pointer event data and the handler interfaces the app implements.
// Only the drag begin and end handlers are called (by the host, around a slider move), so only
// they declare their method.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 delta { get; set; }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class EventSystem : MonoBehaviour
    {
        /// <summary>The most recently added EventSystem.</summary>
        public static EventSystem current { get; set; }

        public EventSystem()
        {
            current = this;
        }

        public int pixelDragThreshold { get; set; } = 10;

        public bool sendNavigationEvents { get; set; } = true;

        public void SetSelectedGameObject(GameObject selected)
        {
        }

        public void RaycastAll(PointerEventData eventDataCurrentPosition, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
        }
    }
}
