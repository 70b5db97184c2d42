/*
 * Holds the shared materials, star sprites and coin data for the level-select scene. It also keeps
 * the scene's LevelNode list, sorted by sibling index, and uses it to find the furthest unlocked
 * level.
 */
using System;
using UnityEngine;

public class LevelNodeManager : MonoBehaviour
{
    [SerializeField]
    CoinsLevelData _coinsLevelData;

    public CoinsLevelData coinsLevelData { get { return _coinsLevelData; } }

    [SerializeField]
    Material normalMaterial;

    [SerializeField]
    Material lockMaterial;

    [SerializeField]
    Sprite starEmpty;

    [SerializeField]
    Sprite starFull;

    [SerializeField]
    LevelNode[] levelNode;

    public Material NormalMaterial { get { return normalMaterial; } }
    public Material LockMaterial { get { return lockMaterial; } }

    public Sprite StarEmpty { get { return starEmpty; } }
    public Sprite StarFull { get { return starFull; } }

    public void FindLevelNodes()
    {
        levelNode = GameObject.FindObjectsOfType<LevelNode>();
        Array.Sort(levelNode, (LevelNode left, LevelNode right) => left.transform.GetSiblingIndex().CompareTo(right.transform.GetSiblingIndex()));
    }

    /// <summary>
    /// Retorna último level desbloqueado.
    /// </summary>
    public LevelNode lastLevelNodeUnlock()
    {
        // Scans in array order and keeps the last unlocked node, so locks [open, open, locked,
        // open] return the fourth. If none is unlocked it returns the first, and an empty array
        // throws.
        LevelNode lastLevelNodeUnlock = levelNode[0];

        for (int i = 0; i < levelNode.Length; i++)
        {
            if (!levelNode[i].IsLock)
            {
                lastLevelNodeUnlock = levelNode[i];
            }
        }

        return lastLevelNodeUnlock;
    }
}
