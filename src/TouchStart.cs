/*
 * Holds a static flag that is true from a press on this object until the next release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchStart : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static bool touch;

    public void OnPointerDown(PointerEventData eventData)
    {
        touch = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        touch = false;
    }
}
