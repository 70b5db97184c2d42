using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Drives the kart's Rigidbody from the controls on screen: the touch axis when touch controls are
/// set, else the buttons. A kinematic body is out of the driver's hands.
/// </summary>
public class KartControls : MonoBehaviour
{
    UITouchControls touchControls;
    UIButtonControls buttonControls;
    CircuitKart kart;
    Rigidbody body;

    [SerializeField]
    float speed = 10f;

    [SerializeField]
    float turnSpeed = 90f;

    void Awake()
    {
        kart = GetComponent<CircuitKart>();
        body = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Shows the touch or the button controls, as stored in the settings, and hides the other.
    /// </summary>
    public void InitializeControls()
    {
        touchControls = UIFinder.Get<UITouchControls>();
        buttonControls = UIFinder.Get<UIButtonControls>();

        bool touch = Data.GetGameplayTouchControl();
        touchControls.gameObject.SetActive(touch);
        buttonControls.gameObject.SetActive(!touch);
    }

    void FixedUpdate()
    {
        if (body.isKinematic) return;

        // Stands still until the race starts and once it is over.
        Vector2 axis = kart.Racing ? Axis() : Vector2.zero;

        transform.rotation = Quaternion.AngleAxis(axis.x * turnSpeed * Time.deltaTime, Vector3.up) * transform.rotation;
        body.velocity = transform.forward * (axis.y * speed);
    }

    /// <summary>
    /// Steering in x and throttle in y, each from -1 to 1.
    /// </summary>
    Vector2 Axis()
    {
        if (touchControls.gameObject.activeSelf)
        {
            return touchControls.Axis.Value;
        }

        return new Vector2(Held(buttonControls.Right) - Held(buttonControls.Left), Held(buttonControls.Forward) - Held(buttonControls.Backward));
    }

    static float Held(AxisButton button)
    {
        return button.held ? 1f : 0f;
    }
}
