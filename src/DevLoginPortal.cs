/*
 * Shows a login form or a logged-in view for a development account and connects its buttons to
 * that account. OnEnable subscribes Set to the account's login and logout events and sends button
 * releases to account methods, and OnDisable removes the same handlers. Set rebuilds the view from
 * stored Data values, not from the event, so it can run at any time.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevLoginPortal : MonoBehaviour
{
    private bool loggedin;
    [SerializeField]
    private DevelopmentAccount account;
    [Header("User"), SerializeField]
    private Text user;
    [Header("Input Fields"), SerializeField]
    private InputField userInputField;
    [SerializeField]
    private InputField passwordInputField;
    [Header("Buttons"), SerializeField]
    private UIButton loginButton;
    [SerializeField]
    private UIButton logoutButton;
    [SerializeField]
    private UIButton openButton;
    [SerializeField]
    private UIButton cancelButton;

    private void OnEnable()
    {
        account.onLogin += Set;
        account.onLogout += Set;
        loginButton.onUp += Login;
        logoutButton.onUp += account.Logout;
        cancelButton.onUp += account.DestroyPortal;
        openButton.onUp += account.CreateScreen;
        // Called once here so the view matches the stored login state as soon as the portal
        // appears, before any event fires.
        Set();
    }

    private void OnDisable()
    {
        account.onLogin -= Set;
        account.onLogout -= Set;
        loginButton.onUp -= Login;
        logoutButton.onUp -= account.Logout;
        cancelButton.onUp -= account.DestroyPortal;
        openButton.onUp -= account.CreateScreen;
    }

    private void Set()
    {
        loggedin = Data.developmentAccountLogIn.GetBool();
        user.text = Data.developmentAccountUser.GetString();
        // The name label and the logout and open buttons show only when logged in, and the input
        // fields and login button only when not.
        user.gameObject.SetActive(loggedin);
        loginButton.gameObject.SetActive(!loggedin);
        logoutButton.gameObject.SetActive(loggedin);
        openButton.gameObject.SetActive(loggedin);
        userInputField.gameObject.SetActive(!loggedin);
        passwordInputField.gameObject.SetActive(!loggedin);
    }

    private void Login()
    {
        account.Login(userInputField.text, passwordInputField.text);
    }

    private void OpenScreen()
    {
        account.CreateScreen();
    }
}
