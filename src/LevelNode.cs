/*
 * Marks one level on the level-select map. On start it settles the level's saved lock state and
 * paints both renderers with the lock or normal material from LevelNodeManager. It then listens to
 * its button, so a release opens the info panel with this level's name, lock and completion.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LevelNode : MonoBehaviour
{
    bool isLock;
    bool complete;
    UILevelSelectInfo levelSelectInfo;    

    public bool unlockOverride;

    [SerializeField]
    string index;

    [SerializeField]
    Renderer bottomRenderer;

    [SerializeField]
    Renderer topRenderer;

    [SerializeField]
    UILevelNodeButton button;

    public bool IsLock { get { return isLock; } }
    public string LevelName { get { return "Level " + index; } }

    void Start()
    {
        Initialize();
        button.onUp += PointerUp;
    }

    void OnDestroy()
    {
        button.onUp -= PointerUp;
    }

    void Initialize()
    {
        // Level 1 is always written as unlocked. Any other level with no saved entry is seeded as
        // locked, so on first run "Level 3" stores true under "Level3Lock".
        if ("Level 1" == LevelName)
        {
            Data.SetLevelLock(LevelName, false);
        }

        if (!Data.ExistsLevelLock(LevelName))
        {
            Data.SetLevelLock(LevelName, true);
        }

        // unlockOverride changes only this object's state and materials; the saved lock value
        // stays as it is.
        isLock = !unlockOverride && Data.GetLevelLock(LevelName);
        complete = Data.GetLevelComplete(LevelName);

        LevelNodeManager levelNodeManager = Finder.Get<LevelNodeManager>();

        bottomRenderer.material = isLock ? levelNodeManager.LockMaterial : levelNodeManager.NormalMaterial;
        topRenderer.material = isLock ? levelNodeManager.LockMaterial : levelNodeManager.NormalMaterial;
    }


    private void PointerUp()
    {
        if (!levelSelectInfo)
        {
            levelSelectInfo = Finder.Get<UILevelSelectInfo>();
        }

        if (!levelSelectInfo) return;

        levelSelectInfo.Open(LevelName, isLock, complete);
    }
}
