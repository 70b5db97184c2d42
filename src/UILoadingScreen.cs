using UnityEngine;

public class UILoadingScreen : MonoBehaviour
{
    [SerializeField]
    SceneManager sceneManager;

    /// <summary>
    /// Shows the loading screen while the scene loads.
    /// </summary>
    public void LoadScene(string sceneName)
    {
        gameObject.SetActive(true);
        sceneManager.LoadAsync(sceneName);
    }
}
