using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One zone of the board on screen. Each zone class keeps its own swipe in these statics for
/// SkateTest to read.
/// </summary>
public class SwipeZone<T> : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public static Vector2 drag;
    public static float dragSpeed;
    public static string dragDirection;

    float pressTime;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressTime = Time.realtimeSinceStartup;
    }

    public void OnDrag(PointerEventData eventData)
    {
        drag = eventData.position - eventData.pressPosition;
        dragSpeed = drag.magnitude / (Time.realtimeSinceStartup - pressTime);

        if (drag.x < 0)
            dragDirection = "Left";
        else if (drag.x > 0)
            dragDirection = "Right";
        else
            dragDirection = null;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        dragDirection = null;
    }
}
