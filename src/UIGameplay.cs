using UnityEngine;

/// <summary>
/// The race's UI. Counts down and starts the race, keeps the HUD up to date, opens the pause menu
/// from its button and the results once the player's kart has finished.
/// </summary>
public class UIGameplay : UI
{
    float timer;
    bool racing;
    bool finished;
    KartPlayer player;
    CircuitKart kart;

    [SerializeField]
    int countDownSeconds = 3;
    [SerializeField]
    UICountDown countDown;
    [SerializeField]
    UIInfo info;
    [SerializeField]
    UIPauseMenu pauseMenu;
    [SerializeField]
    UIResultScreen resultScreen;
    [SerializeField]
    UIButton pauseButton;

    void Start()
    {
        player = PersistentFinder.Get<KartPlayer>();
        kart = player.GetComponent<CircuitKart>();
        pauseButton.onUp += pauseMenu.Open;
        countDown.Open(countDownSeconds);
        SetItem();
    }

    void OnDestroy()
    {
        pauseButton.onUp -= pauseMenu.Open;
    }

    /// <summary>
    /// Shows the power-up stored from the level info panel, if any.
    /// </summary>
    void SetItem()
    {
        if (Data.GetPowerupFastKart())
            info.UpdateSprite(ItemID.FastKart);
        else if (Data.GetPowerupShield())
            info.UpdateSprite(ItemID.Shield);
        else if (Data.GetPowerupMagnet())
            info.UpdateSprite(ItemID.Magnet);
        else
            info.ResetSprite();
    }

    void Update()
    {
        // Scaled time, so the count stands still while paused.
        timer += Time.deltaTime;

        if (timer < countDownSeconds)
        {
            countDown.UpdateTime(Mathf.CeilToInt(countDownSeconds - timer));
            return;
        }

        if (!racing)
        {
            racing = true;
            countDown.SetText("GO!");
            player.InitializeControls();
            foreach (CircuitKart circuitKart in FindObjectsOfType<CircuitKart>())
                circuitKart.Race();
        }
        else if (timer >= countDownSeconds + 1f)
        {
            countDown.Close();
        }

        info.UpdateRank(kart.place);
        info.UpdateTimer(kart.clock);

        if (finished || !kart.Finished) return;

        finished = true;
        resultScreen.Open();
    }
}
