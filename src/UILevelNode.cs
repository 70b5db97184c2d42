/*
 * Fills a level button's stars from the ratio of saved coins to the level's coin total, taking the
 * level number from the GameObject's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelNode : MonoBehaviour
{
    [SerializeField]
    Image[] star;

    void Start()
    {
        LevelNodeManager levelNodeManager = Finder.Get<LevelNodeManager>();

        if (!levelNodeManager)
        {
            return;
        }

        string levelName = GetLevelName();

        CoinsLevelData.Level level = levelNodeManager.coinsLevelData.Get(levelName);

        if (level == null)
        {
            return;
        }

        int levelCoins = Data.levelCoins.GetInt(levelName);

        float levelCoinsPercent = (float)levelCoins / level.coins;

        // Stars below starIndex are full; with 3 stars and 15 of 30 coins, 3 * 0.5 = 1.5 truncates
        // to one full star.
        int starIndex = (int)(star.Length * levelCoinsPercent);

        for (int i = 0; i < star.Length; i++)
        {
            star[i].sprite = starIndex > i ? levelNodeManager.StarFull : levelNodeManager.StarEmpty;
        }
    }

    string GetLevelName()
    {
        if (!name.Contains("(") || !name.Contains(")"))
        {
            return string.Empty;
        }

        // Uses the first '(' and the first ')', so "Node (12)" gives "Level 12", while a ')'
        // before '(' yields "Level ".
        int start = name.IndexOf('(');
        int end = name.IndexOf(')');

        if ((start + 1) > name.Length)
        {
            return string.Empty;
        }

        string number = string.Empty;

        for (int i = (start + 1); i < end; i++)
        {
            number += name[i];
        }

        return "Level " + number;
    }
}
