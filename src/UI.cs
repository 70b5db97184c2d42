using UnityEngine;

/// <summary>
/// Base of a scene's UI. Opens and closes the settings menu under it, which is found while hidden.
/// </summary>
public class UI : MonoBehaviour
{
    public void OpenSettings()
    {
        GetComponentInChildren<UISettingsMenu>(true).gameObject.SetActive(true);
    }

    public void CloseSettings()
    {
        GetComponentInChildren<UISettingsMenu>(true).gameObject.SetActive(false);
    }
}
