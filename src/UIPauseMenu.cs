/*
 * Pause panel that freezes the game while open and offers resume, restart, level select and
 * settings actions. Start looks up the gameplay UI and its settings menu and then subscribes the
 * buttons, and OnDestroy removes the same subscriptions. The settings menu opens and closes
 * through the gameplay UI manager.
 */
using UnityEngine;

public class UIPauseMenu : MonoBehaviour
{
    private UIGameplay manager;
    private UISettingsMenu settings;
    [SerializeField]
    private UIButton resumeButton;
    [SerializeField]
    private UIButton restartButton;
    [SerializeField]
    private UIButton menuButton;
    [SerializeField]
    private UIButton settingsButton;
    [SerializeField]
    private SceneManager sceneManager;

    private void OnDestroy()
    {
        UnsetButtons();
    }

    private void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        manager = Finder.Get<UIGameplay>();
        // The true argument includes inactive children, so the settings menu is found even while
        // it is hidden.
        settings = manager.GetComponentInChildren<UISettingsMenu>(true);
        SetButtons();
    }

    private void SetButtons()
    {
        settingsButton.onUp += manager.OpenSettings;
        settings.onAccept += manager.CloseSettings;
        settings.onCancel += manager.CloseSettings;
        resumeButton.onUp += Resume;
        restartButton.onUp += Restart;
        menuButton.onUp += Menu;
    }

    private void UnsetButtons()
    {
        settingsButton.onUp -= manager.OpenSettings;
        settings.onAccept -= manager.CloseSettings;
        settings.onCancel -= manager.CloseSettings;
        resumeButton.onUp -= Resume;
        restartButton.onUp -= Restart;
        menuButton.onUp -= Menu;
    }

    public void Open()
    {
        gameObject.SetActive(true);
        Time.timeScale = 0f;
    }

    public void Close()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1f;
    }

    public void Resume()
    {
        Close();
    }

    public void Restart()
    {
        // Closing first sets the time scale back to 1, which is global, so the reloaded scene does
        // not start frozen.
        Close();
        sceneManager.LoadAsync(sceneManager.Active.buildIndex);
    }

    public void Menu()
    {
        Close();
        sceneManager.LoadAsync("Level Select");
    }
}
