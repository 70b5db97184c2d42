/*
 * Applies the stored X and Y sensitivity to the touch axis, writing defaults first if none are
 * stored. It runs on every enable and when the settings menu accepts changes.
 */
using UnityEngine;

public class UITouchControls : MonoBehaviour {
    [SerializeField]
    private UITouchAxis axis;
    [SerializeField]
    private UIButton action;

    public UITouchAxis Axis
    {
        get { return axis; }
    }

    public UIButton Action
    {
        get { return action; }
    }

    private void OnEnable()
    {
        Initialize();
    }

    public void Initialize()
    {
        if (!Data.ExistsControlSensitivityX())
            Data.SetDefaultCtrlSensitivityX();

        if (!Data.ExistsControlSensitivityY())
            Data.SetDefaultCtrlSensitivityY();

        axis.xSensitivity = Data.GetControlSensitivityX();
        axis.ySensitivity = Data.GetControlSensitivityY();
    }
}
