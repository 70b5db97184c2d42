using UnityEngine;

/// <summary>
/// The development accounts and the developer tools. Enough taps in a row on the settings menu's
/// developer button open the login portal, which logs in and opens the developer console. An asset
/// gets no frames, so the settings menu drives Update.
/// </summary>
public class DevelopmentAccount : ScriptableObject
{
    public delegate void OnLogin();
    public delegate void OnLogout();

    public OnLogin onLogin;
    public OnLogout onLogout;

    int tapCount;
    float tapTimer;
    DevLoginPortal portal;
    DevelopmentScreen screen;

    [SerializeField]
    Account[] accounts;

    [SerializeField]
    int tapsToOpen = 5;

    /// <summary>
    /// Seconds without a tap that start the count again.
    /// </summary>
    [SerializeField]
    float tapPause = 1f;

    [SerializeField]
    DevLoginPortal portalPrefab;

    [SerializeField]
    DevelopmentScreen screenPrefab;

    [System.Serializable]
    public struct Account
    {
        public string user;
        public string password;
    }

    public int TapCount { get { return tapCount; } }

    /// <summary>
    /// Unscaled time, so the taps count in the pause menu too.
    /// </summary>
    public void Update()
    {
        tapTimer += Time.unscaledDeltaTime;

        if (tapTimer > tapPause)
            tapCount = 0;
    }

    public void Tap()
    {
        tapCount++;
        tapTimer = 0f;

        if (tapCount < tapsToOpen) return;

        tapCount = 0;

        if (!portal)
            portal = Instantiate(portalPrefab);
    }

    public void DestroyPortal()
    {
        if (portal)
            Destroy(portal.gameObject);
    }

    public void CreateScreen()
    {
        if (!screen)
            screen = Instantiate(screenPrefab);
    }

    public void DestroyScreen()
    {
        if (screen)
            Destroy(screen.gameObject);
    }

    /// <summary>
    /// Only a pair that matches an account logs in.
    /// </summary>
    public void Login(string user, string password)
    {
        foreach (Account account in accounts)
        {
            if (account.user != user || account.password != password) continue;

            Data.developmentAccountLogIn.SetBool(true);
            Data.developmentAccountUser.SetString(user);

            if (onLogin != null)
                onLogin();
            return;
        }
    }

    public void Logout()
    {
        Data.developmentAccountLogIn.SetBool(false);
        Data.developmentAccountUser.SetString(string.Empty);

        if (onLogout != null)
            onLogout();
    }
}
