/*
 * Keeps one on-screen development console that survives scene loads and can be expanded,
 * collapsed, recolored, cleared or closed by logging out. The log text lives in a static string,
 * so Log, LogFormat and ClearConsole work whether or not a screen exists, and when one does, its
 * Text is refreshed at once. The first instance registers itself in Awake and later copies destroy
 * themselves. OnEnable subscribes the button handlers and copies the saved text in, and OnDisable
 * removes the handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevelopmentScreen : MonoBehaviour
{
    /// <summary>
    /// Starts null, and the first += treats null as empty, so the first logged line is just that
    /// message plus a newline.
    /// </summary>
    private static string consoleText = null;
    private static DevelopmentScreen instance = null;

    private Image image = null;
    private State state = State.Minimize;
    private RectTransform rect = null;
    [Header("Header"), SerializeField]
    private Text title = null;
    [SerializeField]
    private Text console = null;
    [SerializeField]
    private UIButton logout = null;
    [Header("Properties"), SerializeField]
    private DevelopmentAccount account = null;
    [SerializeField]
    private UIButton clearConsoleButton;
    [Header("Control Room"), SerializeField]
    private ObjectGroup maximizeObjects;
    [SerializeField]
    private ObjectGroup minimizeObjects = default(ObjectGroup);
    [SerializeField]
    private UIButton[] colorButton = null;
    [SerializeField]
    private UIButton expandButton = null;
    [SerializeField]
    private UIButton collapseButton = null;

    public enum State { Minimize, Maximize }

    [System.Serializable]
    public struct ObjectGroup
    {
        [SerializeField] private GameObject[] gameObject;
        public void SetActive (bool value)
        {
            for (int i = 0; i < gameObject.Length; i++)
                gameObject[i].SetActive(value);
        }
    }

    private void Awake()
    {
        // A screen already exists, so this copy removes itself and the first one keeps the static
        // log and the instance slot.
        if (instance)
        {
            Destroy(gameObject);
            return;
        }

        image = transform.GetChild(0).GetComponent<Image>();
        rect = transform.GetChild(0).GetComponent<RectTransform>();
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnEnable()
    {
        // A copy that Awake destroyed is still enabled once; it takes no part.
        if (instance != this)
            return;
        title.text = Data.developmentAccountUser.GetString();
        account.onLogout += LogoutFromPortal;
        logout.onUp += Logout;
        expandButton.onUp += Expand;
        collapseButton.onUp += Collapse;
        clearConsoleButton.onUp += ClearConsole;
        for (int i = 0; i < colorButton.Length; i++)
            colorButton[i].onUpInfo += SetBackgroundColor;
        // Each enable starts in the maximized layout, whatever state the screen was left in.
        Expand();
        console.text = consoleText;
    }
    
    private void OnDisable()
    {
        account.onLogout -= LogoutFromPortal;
        logout.onUp -= Logout;
        expandButton.onUp -= Expand;
        collapseButton.onUp -= Collapse;
        clearConsoleButton.onUp -= ClearConsole;
        for (int i = 0; i < colorButton.Length; i++)
            colorButton[i].onUpInfo -= SetBackgroundColor;
    }

    private void SetBackgroundColor(UIButton button)
    {
        // Copies the color of the pressed button's own Image onto the console background, which is
        // the Image on the first child.
        image.color = button.GetComponent<Image>().color;
        LogFormat("Dev Console Background Color: {0}", image.color);
    }

    private void Expand()
    {
        rect.anchorMin = new Vector2(0f, 0f);
        rect.anchorMax = new Vector2(1f, 1f);

        minimizeObjects.SetActive(false);
        maximizeObjects.SetActive(true);

        state = State.Maximize;
    }

    private void Collapse()
    {
        // Collapsed, the panel spans 10% to 20% of the parent's width and the top 5% of its
        // height, while Expand stretches it back over the whole parent.
        rect.anchorMin = new Vector2(.1f, .95f);
        rect.anchorMax = new Vector2(.2f, 1f);

        minimizeObjects.SetActive(true);
        maximizeObjects.SetActive(false);

        state = State.Minimize;
    }

    private void LogoutFromPortal()
    {
        // When the account logs out from anywhere, the account is asked to remove this screen.
        account.DestroyScreen();
    }

    private void Logout()
    {
        account.Logout();
    }

    public static void Log(string message)
    {
        // Text is appended before the instance check, so lines logged while no screen exists still
        // appear once one is enabled.
        consoleText += string.Format("{0}\n", message);
        if (instance)
            instance.console.text = consoleText;
    }

    public static void LogFormat (string message, params object[] args)
    {
        consoleText += string.Format(message, args);
        consoleText += "\n";
        if (instance)
            instance.console.text = consoleText;
    }

    public static void ClearConsole()
    {
        consoleText = string.Empty;
        if (instance)
            instance.console.text = consoleText;
    }
}
