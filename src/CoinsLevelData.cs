using UnityEngine;

/// <summary>
/// Each level's coin total, equal to the coins placed in that level's scene.
/// </summary>
public class CoinsLevelData : ScriptableObject
{
    [SerializeField]
    Level[] levels;

    /// <summary>
    /// Null for a level that isn't listed.
    /// </summary>
    public Level Get(string levelName)
    {
        foreach (Level level in levels)
        {
            if (level.name == levelName)
            {
                return level;
            }
        }

        return null;
    }

    [System.Serializable]
    public class Level
    {
        public string name;
        public int coins;
    }
}
