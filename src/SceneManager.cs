using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scenes. Loads through the engine's scene manager and holds the level scenes in order.
/// </summary>
public class SceneManager : ScriptableObject
{
    [SerializeField]
    List<string> levelScene = new List<string>();

    public List<string> LevelScene { get { return levelScene; } }

    public UnityEngine.SceneManagement.Scene Active { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene(); } }

    /// <summary>
    /// -1 for a scene that isn't a level.
    /// </summary>
    public int LevelIndex(string levelName)
    {
        return levelScene.IndexOf(levelName);
    }

    public void Load(string sceneName)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
    }

    public void LoadAsync(string sceneName)
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
    }

    public void LoadAsync(int buildIndex)
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(buildIndex);
    }
}
