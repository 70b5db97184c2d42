using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Touch pad. A finger held and moved on it gives steering (x) and throttle (y) from -1 to 1: its
/// move as a share of the screen, times the sensitivity.
/// </summary>
public class UITouchAxis : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    bool held;
    Vector2 start;
    Vector2 move;

    public float xSensitivity;
    public float ySensitivity;

    public Vector2 Value
    {
        get
        {
            if (!held) return Vector2.zero;

            return new Vector2(
                Mathf.Clamp(move.x / Screen.width * xSensitivity, -1f, 1f),
                Mathf.Clamp(move.y / Screen.height * ySensitivity, -1f, 1f));
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        held = true;
        start = data.position;
        move = Vector2.zero;
    }

    public void OnDrag(PointerEventData data)
    {
        move = data.position - start;
    }

    public void OnPointerUp(PointerEventData data)
    {
        held = false;
    }
}
