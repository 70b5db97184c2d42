/*
 * Panel that shows one level's title and status, with play, close and three powerup buttons. Open
 * stores the level with its lock and completion, writes the texts and activates the panel.
 * Enabling the panel hides the level-select menu panel, and disabling it shows that panel again.
 * Button handlers are attached in Start and detached in OnDestroy, so they stay in place across
 * opens and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelSelectInfo : MonoBehaviour
{
    bool isLock;
    bool complete;
    string level;
    UILevelSelect levelSelect;

    [SerializeField]
    Text title;

    [SerializeField]
    Text status;

    [SerializeField]
    UIButton playButton;

    [SerializeField]
    UIButton closeButton;

    [Header("Powerup Buttons")]
    [SerializeField]
    UIButton fastKartButton;
    [SerializeField]
    UIButton shieldButton;
    [SerializeField]
    UIButton magnetButton;

    [Header("AdManager")]
    [SerializeField]
    AdManager adManager;

    void Start()
    {
        SetButtons();
    }

    void OnEnable()
    {
        if (!levelSelect)
        {
            levelSelect = Finder.Get<UILevelSelect>();
        }

        levelSelect.MenuPanel.SetActive(false);
    }

    void OnDisable()
    {
        // Relies on levelSelect having been found by an earlier OnEnable.
        levelSelect.MenuPanel.SetActive(true);
    }

    void OnDestroy()
    {
        UnsetButtons();
    }

    void Initialize()
    {
        title.text = level;

        // A lock takes priority over completion, and an unlocked, completed level shows no status
        // text.
        if (isLock)
        {
            status.text = "LEVEL LOCK";
        }
        else
        {
            if (!complete)
            {
                status.text = "LEVEL NOT CLEARED";
            }
            else
            {
                status.text = string.Empty;
            }
        }
    }

    void SetButtons()
    {
        playButton.onUp += Play;
        closeButton.onUp += Close;
        fastKartButton.onUp += FastKartButtonPressed;
        shieldButton.onUp += ShieldButtonPressed;
        magnetButton.onUp += MagnetButtonPressed;

        // Powerup buttons are shown only here, once at Start, so after being pressed they stay
        // hidden for this panel's lifetime.
        fastKartButton.gameObject.SetActive(true);
        shieldButton.gameObject.SetActive(true);
        magnetButton.gameObject.SetActive(true);
    }

    void UnsetButtons()
    {
        playButton.onUp -= Play;
        closeButton.onUp -= Close;
        fastKartButton.onUp -= FastKartButtonPressed;
        shieldButton.onUp -= ShieldButtonPressed;
        magnetButton.onUp -= MagnetButtonPressed;
    }

    /// <summary>
    /// Abre panel referente a informações de um level.
    /// </summary>
    /// <param name="level"> Nome do level. </param>
    /// <param name="isLock"> Informa se o level esta bloqueado. </param>
    /// <param name="complete"> Informa se o level foi zerado. </param>
    public void Open(string level, bool isLock, bool complete)
    {
        this.level = level;
        this.isLock = isLock;
        this.complete = complete;

        // The texts are set before activation, so the panel already shows this level's data when
        // it appears. Activation also triggers OnEnable, and on the first activation Start runs
        // before the first Update.
        Initialize();

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Fecha o panel;
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Carrega o level do corrente.
    /// </summary>
    public void Play()
    {
        if (isLock) return;

        UILoadingScreen loadingScreen = PersistentFinder.Get<UILoadingScreen>();
        // The level name doubles as the scene name passed to the loading screen, for example
        // "Level 2".
        loadingScreen.LoadScene(level);
    }

    /// <summary>
    /// Ativa o Fast Kart
    /// </summary>
    public void FastKartButtonPressed()
    {
        UnityEngine.Analytics.Analytics.CustomEvent("POWER UP - Faster Kart");

        adManager.ShowRewardedAd();
        // The powerup flag is written as soon as ShowRewardedAd returns, within the same call.
        Data.SetPowerupFastKart(true);
        fastKartButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ativa o Powerup Shield
    /// </summary>
    public void ShieldButtonPressed()
    {
        UnityEngine.Analytics.Analytics.CustomEvent("POWER UP - Shield");

        adManager.ShowRewardedAd();
        Data.SetPowerupShield(true);
        shieldButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ativa o Powerup Magnet
    /// </summary>
    public void MagnetButtonPressed()
    {
        UnityEngine.Analytics.Analytics.CustomEvent("POWER UP - Magnet");

        adManager.ShowRewardedAd();
        Data.SetPowerupMagnet(true);
        magnetButton.gameObject.SetActive(false);
    }
}
