/*
 * Settings panel for X and Y control sensitivity and the touch controls toggle, which also passes
 * taps on to a development account. Each enable writes default values for any missing setting and
 * subscribes the buttons, and each disable unsubscribes them. Start, which runs once, loads the
 * stored values into the sliders and the toggle. Accept saves the widget values, pushes them to
 * the player and the touch controls when present, hides the panel and raises onAccept, while
 * Cancel hides the panel and raises onCancel without saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettingsMenu : MonoBehaviour
{
    #region Events
    public delegate void OnAccept();
    public delegate void OnCancel();

    public OnAccept onAccept;
    public OnCancel onCancel;
    #endregion

    [Header("Sensitivity X"), SerializeField]
    private Text sensitivityXValue;
    [SerializeField]
    private Slider sensitivityXSlider;
    [Header("Sensitivity Y"), SerializeField]
    private Text sensitivityYValue;
    [SerializeField]
    private Slider sensitivityYSlider;
    [Header("Touch Controls"), SerializeField]
    private Toggle controlsToggle;
    [Header("Buttons"), SerializeField]
    private UIButton acceptButton;
    [SerializeField]
    private UIButton cancelButton;
    [SerializeField]
    private UIButton devPortalButton;
    [Header("Extras"), SerializeField]
    private Text devPortalButtonText;
    [SerializeField]
    private DevelopmentAccount devAccount;

    public float SensitivityXSlider { get { return sensitivityXSlider.value; } }
    public float SensitivityYSlider { get { return sensitivityYSlider.value; } }

    #region Native Methods
    private void OnEnable()
    {
        // Runs before the first Start, so the defaults exist by the time InitializeSliderValues
        // and InitializeToggleButton read them.
        Initialize();
        InitializeButtons();
    }

    private void Start()
    {
        InitializeSliderValues();
        InitializeToggleButton();
    }

    private void OnDisable()
    {
        UnsetButtons();
    }

    private void Update()
    {
        // This call only happens while the panel is active, and the account's tap count is shown
        // on the portal button.
        devAccount.Update();
        devPortalButtonText.text = devAccount.TapCount.ToString();
        if (sensitivityXSlider && sensitivityXValue)
        {
            sensitivityXValue.text = sensitivityXSlider.value.ToString();
        }
        if (sensitivityYSlider && sensitivityYValue)
        {
            sensitivityYValue.text = sensitivityYSlider.value.ToString();
        }
    }
    #endregion

    private void Initialize()
    {
        if (!Data.ExistsControlSensitivityX())
            Data.SetDefaultCtrlSensitivityX();

        if (!Data.ExistsControlSensitivityY())
            Data.SetDefaultCtrlSensitivityY();

        if (!Data.ExistsGameplayCtrlTouch())
            Data.SetDefaultGameplayCtrlTouch();
    }

    private void InitializeSliderValues()
    {
        // The range is set before the value because a Slider clamps its value to its current
        // range.
        sensitivityXSlider.minValue = Data.minCtrlSensitivityX;
        sensitivityXSlider.maxValue = Data.maxCtrlSensitivityX;
        sensitivityXSlider.value = Data.GetControlSensitivityX();
        sensitivityYSlider.minValue = Data.minCtrlSensitivityY;
        sensitivityYSlider.maxValue = Data.maxCtrlSensitivityY;
        sensitivityYSlider.value = Data.GetControlSensitivityY();
    }

    private void InitializeToggleButton()
    {
        controlsToggle.isOn = Data.GetGameplayTouchControl();
    }

    private void InitializeButtons()
    {
        acceptButton.onUp += Accept;
        cancelButton.onUp += Cancel;

        devPortalButton.onUp += devAccount.Tap;
    }

    private void UnsetButtons()
    {
        acceptButton.onUp -= Accept;
        cancelButton.onUp -= Cancel;

        devPortalButton.onUp -= devAccount.Tap;
    }

    private void Accept()
	{
        Data.SetControlSensitivityX(sensitivityXSlider.value);
        Data.SetControlSensitivityY(sensitivityYSlider.value);
        Data.SetGameplayTouchControl(controlsToggle.isOn);
        UpdateControls();
        UpdateSensitivity();
        // Deactivating here triggers OnDisable, so the buttons are unsubscribed before onAccept
        // runs.
        gameObject.SetActive(false);

        if (onAccept != null)
            onAccept();
	}

    private void UpdateControls()
    {
        // Returns quietly when there is no Finder or no KartPlayer, so accepting still works when
        // there is no kart to update.
        if (!Finder.Exists)
            return;

        KartPlayer kartPlayer = PersistentFinder.Get<KartPlayer>();

        if (!kartPlayer)
            return;

        kartPlayer.InitializeControls();
    }

    private void UpdateSensitivity()
    {
        if (!UIFinder.Exists)
            return;

        UITouchControls uicontrol = UIFinder.Get<UITouchControls>();

        // Inactive touch controls are skipped, and their own OnEnable reads the sensitivity again
        // when they are shown.
        if (!uicontrol || !uicontrol.gameObject.activeSelf)
            return;

        uicontrol.Initialize();
    }

    private void Cancel()
	{
        gameObject.SetActive(false);

        if (onCancel != null)
            onCancel();
	}
}
