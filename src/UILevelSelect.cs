/*
 * Root of the level-select screen. On start it initializes ads, reopens the level info panel if
 * the saved flag asks for it, and logs an analytics event. The settings button is wired only while
 * this object is enabled.
 */
using UnityEngine;

public class UILevelSelect : UI
{
    [SerializeField]
    UIButton settingsButton;

    [SerializeField]
    GameObject menuPanel;

    [SerializeField]
    UnityEngine.UI.Text labelCoins;
    
    public GameObject MenuPanel { get { return menuPanel; } }

    [SerializeField]
    AdManager adManager;

    void Start()
    {
        adManager.Initialize();

        InitializeInfo();

        UnityEngine.Analytics.Analytics.CustomEvent("Main Menu");
    }

    void OnEnable()
    {
        settingsButton.onUp += OpenSettings;
    }

    void OnDisable()
    {
        settingsButton.onUp -= OpenSettings;
    }

    void InitializeInfo()
    {
        UILevelSelectInfo levelSelectInfo = Finder.Get<UILevelSelectInfo>();
        DataProperty active = Data.levelSelectInfoActive;

        // A missing flag is seeded as false, so the first run skips the reopen.
        if (!active.Exists)
        {
            active.SetDefaultBool();
        }

        if (!active.GetBool()) return;

        DataProperty name = Data.levelSelectInfoName;

        if (!name.Exists)
        {
            name.SetDefaultString();
        }

        string levelName = name.GetString();

        bool isLock = Data.GetLevelLock(levelName);
        bool complete = Data.GetLevelComplete(levelName);

        levelSelectInfo.Open(levelName, isLock, complete);
        
        // Clearing the flag after opening means each time the flag is set, the panel reopens only
        // once.
        active.SetBool(false);
    }
}
