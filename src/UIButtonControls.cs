/*
 * Holds the on-screen movement buttons and the action button assigned in the inspector, and
 * exposes each through a read-only property, so other code can read them but not replace them.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class UIButtonControls : MonoBehaviour
{
    [SerializeField]
    private AxisButton forward = null;
    [SerializeField]
    private AxisButton backward = null;
    [SerializeField]
    private AxisButton left = null;
    [SerializeField]
    private AxisButton right = null;
    [SerializeField]
    private UIButton action = null;

    public AxisButton Forward
    {
        get { return forward; }
    }

    public AxisButton Backward
    {
        get { return backward; }
    }

    public AxisButton Left
    {
        get { return left; }
    }

    public AxisButton Right
    {
        get { return right; }
    }

    public UIButton Action
    {
        get { return action; }
    }
}
