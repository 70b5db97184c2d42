/*
 * Builds the end-of-race screen and records the race's results. Open activates the panel and runs
 * Initialize, which clears the power-up flags, reads the player's kart and decides whether it
 * finished first. It then fills the labels and saves progress: level completion, the next level's
 * unlock, the coins and the best time. First place changes the menu button text, the panel shown,
 * the unlock and the coin save. The menu, home and retry buttons show an interstitial ad before
 * loading a scene.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class UIResultScreen : MonoBehaviour
{
    private Clock bestClock;
    private bool firstPlace;
    [SerializeField]
    private AdManager adManager;
    [SerializeField]
    private SceneManager sceneManager;
    [Header("Place Panel"), SerializeField]
    private Text place;
    [SerializeField]
    private GameObject placePanel;
    [SerializeField]
    private GameObject placePanelCleared;
    [Header("Times"), SerializeField]
    private Text timeLabel;
    [SerializeField]
    private Text bestTimeLabel;
    [SerializeField]
    private Color bestColor;
    [SerializeField]
    private Color normalColor;
    [Header("Buttons"), SerializeField]
    private Text menuButtonLabel;
    [SerializeField]
    private UIButton homButton;
    [SerializeField]
    private UIButton menuButton;
    [SerializeField]
    private UIButton retryButton;

    private void Start()
    {
        SetButtons();
    }

    private void OnDestroy()
    {
        UnsetButtons();
    }

    private void Initialize()
    {
        UnsetPowerups();
        string currentScene = sceneManager.Active.name;
        KartPlayer player = PersistentFinder.Get<KartPlayer>();
        CircuitKart kart = player.GetComponent<CircuitKart>();
        // Set before the calls below, since SetMenuButton, SetPlacePanel, SetLevel and
        // SetLevelSelectInfo all read it.
        firstPlace = 1 == kart.place;
        SetMenuButton();
        SetPlacePanel();
        SetLevel(currentScene, kart);
        if (firstPlace)
            SetCoins(currentScene, player);
        place.text = string.Format("#{0}", kart.place);
        timeLabel.text = string.Format("Your time - {0}", kart.clock);
        SetBest(currentScene, kart);
        // Runs after SetBest, which is what fills bestClock.
        bestTimeLabel.text = string.Format("Your best - {0}", bestClock);
    }

    private void SetMenuButton()
    {
        menuButtonLabel.text = firstPlace ? "Next Race" : "Menu";
    }

    private void SetPlacePanel()
    {
        placePanel.SetActive(!firstPlace);
        placePanelCleared.SetActive(firstPlace);
    }

    private void SetLevelSelectInfo(string nextLevel)
    {
        if (!firstPlace)
            return;

        Data.levelSelectInfoActive.SetBool(true);
        Data.levelSelectInfoName.SetString(nextLevel);
    }

    private void SetLevel(string level, CircuitKart kart)
    {
        DevelopmentScreen.LogFormat("Level Played: {0}", level);
        Data.SetLevelComplete(level, true);
        if (!firstPlace)
        {
            DevelopmentScreen.LogFormat("Level unlocked: None, you didn't finish first place, your place was {0}", kart.place);
            return;
        }
        Analytics.CustomEvent(string.Format("{0} Completed", level));
        int i = sceneManager.LevelIndex(level);
        // Picks the next scene in the level list, capped at the last entry: with five levels index
        // 1 gives 2, while the last level, index 4, stays 4 and unlocks itself again.
        i = Mathf.Min(i + 1, sceneManager.LevelScene.Count - 1);
        string next = sceneManager.LevelScene[i];
        DevelopmentScreen.LogFormat("Level unlocked: {0}", next);
        Data.SetLevelLock(next, false);
        // Also stores the unlocked level's name and turns on the level select info flag.
        SetLevelSelectInfo(next);
    }

    public void SetCoins(string levelName, KartPlayer player)
    {
        Data.levelCoins.SetInt(levelName, player.coins);
        // The coin count is stored per level and overwrites any earlier value, and the log
        // compares it with the total reported by the scene's CoinsManager.
        DevelopmentScreen.LogFormat("Coins {0}/{1}", player.coins, FindObjectOfType<CoinsManager>().Coins);
    }

    private void UnsetPowerups()
    {
        Data.SetPowerupFastKart(false);
        Data.SetPowerupMagnet(false);
        Data.SetPowerupShield(false);
    }

    private void SetBest(string level, CircuitKart kart)
    {
        if (Data.ExistsBestCircuitTime(level))
        {
            SetBestKeyExists(level, kart);
        }
        else
        {
            // No time is stored yet, so this race's time becomes the best and is highlighted.
            bestTimeLabel.color = bestColor;
            Data.SetBestCircuitTime(level, kart.clock.time);
            bestClock = new Clock(kart.clock.time);
        }
    }

    private void SetBestKeyExists(string level, CircuitKart kart)
    {
        float bestTime = Data.GetBestCircuitTime(level);
        bestClock = new Clock(bestTime);
        // A tie or a slower time keeps the stored best and the normal color; for example, a stored
        // 62.5 and a race time of 62.5 change nothing.
        if (kart.clock.time >= bestTime)
        {
            bestTimeLabel.color = normalColor;
            return;
        }
        // Faster than the stored best, so the label is highlighted, the new time goes to bestClock
        // and it is saved.
        bestTimeLabel.color = bestColor;
        bestClock.ToMinAndSecs(kart.clock.time);
        Data.SetBestCircuitTime(level, kart.clock.time);
    }

    public void Open()
    {
        gameObject.SetActive(true);
        Initialize();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }


    private void SetButtons()
    {
        homButton.onUp += Menu;
        menuButton.onUp += Menu;
        retryButton.onUp += Retry;
    }

    private void UnsetButtons()
    {
        homButton.onUp -= Menu;
        menuButton.onUp -= Menu;
        retryButton.onUp -= Retry;
    }

    private void Menu()
    {
        adManager.ShowInterstitialAd();
        sceneManager.LoadAsync("Level Select");
    }

    private void Retry()
    {
        Analytics.CustomEvent(string.Format("{0} Replay", sceneManager.Active.name));
        adManager.ShowInterstitialAd();
        sceneManager.LoadAsync(sceneManager.Active.buildIndex);
    }
}
