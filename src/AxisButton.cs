using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// A control button, held for as long as the finger stays down on it.
    /// </summary>
    public class AxisButton : UIButton
    {
        public bool held { get; protected set; }

        public override void OnPointerDown(PointerEventData data)
        {
            held = true;
            base.OnPointerDown(data);
        }

        public override void OnPointerUp(PointerEventData data)
        {
            held = false;
            base.OnPointerUp(data);
        }
    }
}
