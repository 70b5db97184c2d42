/*
 * Turns pointer down and pointer up events into plain delegate calls. Each event fires the
 * parameterless delegate first, then the one that receives the pressed button, so many buttons can
 * share one handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public delegate void OnDown();
    public delegate void OnDownInfo(UIButton button);
    public delegate void OnUp();
    public delegate void OnUpInfo(UIButton button);

    public OnDown onDown;
    public OnDownInfo onDownInfo;
    public OnUp onUp;
    public OnUpInfo onUpInfo;

    public virtual void OnPointerDown(PointerEventData data)
    {
        if (onDown != null)
            onDown();

        if(onDownInfo != null)
            onDownInfo(this);
    }

    public virtual void OnPointerUp(PointerEventData data)
    {
        if (onUp != null)
            onUp();

        if (onUpInfo != null)
            onUpInfo(this);
    }
}
