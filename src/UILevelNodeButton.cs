/*
 * Button that passes a pointer release to the base handler only while the pointer is still over
 * it, so letting go after dragging off does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UILevelNodeButton : UIButton, IPointerEnterHandler, IPointerExitHandler
{
    public bool pointerOver { get; protected set; }

    public void OnPointerEnter(PointerEventData data)
    {
        pointerOver = true;
    }

    public override void OnPointerUp(PointerEventData data)
    {
        if (!pointerOver) return;
        base.OnPointerUp(data);
    }

    public void OnPointerExit(PointerEventData data)
    {
        pointerOver = false;
    }
}
