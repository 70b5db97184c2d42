/*
 * Gathers the game's saved settings and progress behind static accessors that read and write
 * PlayerPrefs, with booleans going through PlayerPrefsX. Some entries are DataProperty objects
 * that carry a typed default. The others are hand-written Exists/Set/Get groups keyed either by a
 * constant or by a per-level key built from a format string. Callers should check Exists and seed
 * a default before reading, because a plain read of a missing key returns the type's fallback
 * rather than the default declared here.
 */
using UnityEngine;

public static class Data
{
    /// <summary>
    /// Coin count stored per level; UILevelNode reads it by passing a level name to GetInt.
    /// </summary>
    public static DataPrefixProperty levelCoins = new DataPrefixProperty("levelCoins_", PropertyType.Int, 0);

    /// <summary>
    /// Name of the level whose info panel UILevelSelect reopens; it defaults to "Level 1".
    /// </summary>
    public static DataProperty levelSelectInfoName = new DataProperty("levelSelectInfoName", PropertyType.String, "Level 1");

    /// <summary>
    /// When true, UILevelSelect reopens the info panel on start and then writes this back to false.
    /// </summary>
    public static DataProperty levelSelectInfoActive = new DataProperty("levelSelectInfoActive", PropertyType.Bool, false);

    public static DataProperty developmentAccountLogIn = new DataProperty("devAccLogin", PropertyType.Bool, false);

    public static DataProperty developmentAccountUser = new DataProperty("devAccUser", PropertyType.String, string.Empty);

    #region Control Sensitivity Y

    public static readonly float defaultCtrlSensitivityY = 5f;

    /// <summary>
    /// The min and max values are bounds for callers; SetControlSensitivityY stores its argument
    /// unchanged.
    /// </summary>
    public static readonly float minCtrlSensitivityY = 1f;

    public static readonly float maxCtrlSensitivityY = 100f;

    public static readonly string controlSensitivityY = "controlSensitivityY";

    public static bool ExistsControlSensitivityY()
    {
        return PlayerPrefs.HasKey(controlSensitivityY);
    }

    public static void SetDefaultCtrlSensitivityY()
    {
        SetControlSensitivityY(defaultCtrlSensitivityY);
    }

    public static void SetControlSensitivityY(float value)
    {
        PlayerPrefs.SetFloat(controlSensitivityY, value);
    }

    public static float GetControlSensitivityY()
    {
        // Returns 0 if the key was never written, not defaultCtrlSensitivityY, so seed the key
        // with ExistsControlSensitivityY and SetDefaultCtrlSensitivityY first.
        return PlayerPrefs.GetFloat(controlSensitivityY);
    }
    #endregion

    #region Control Sensitivity X

    /// <summary>
    /// The X axis mirrors the Y region, with a default of 10 instead of 5.
    /// </summary>
    public static readonly float defaultCtrlSensitivityX = 10f;

    public static readonly float minCtrlSensitivityX = 1f;

    public static readonly float maxCtrlSensitivityX = 100f;

    public static readonly string controlSensitivityX = "controlSensitivityX";

    public static bool ExistsControlSensitivityX()
    {
        return PlayerPrefs.HasKey(controlSensitivityX);
    }

    public static void SetDefaultCtrlSensitivityX()
    {
        SetControlSensitivityX(defaultCtrlSensitivityX);
    }

    public static void SetControlSensitivityX(float value)
    {
        PlayerPrefs.SetFloat(controlSensitivityX, value);
    }

    public static float GetControlSensitivityX()
    {
        return PlayerPrefs.GetFloat(controlSensitivityX);
    }
    #endregion

    #region Gameplay Control Touch

    public static readonly bool defaultGameplayCtrlTouch = false;

    public static readonly string gameplayControlTouch = "gameplayControlTouch";

    public static bool ExistsGameplayCtrlTouch()
    {
        return PlayerPrefs.HasKey(gameplayControlTouch);
    }

    public static void SetDefaultGameplayCtrlTouch()
    {
        SetGameplayTouchControl(defaultGameplayCtrlTouch);
    }

    public static void SetGameplayTouchControl(bool value)
    {
        PlayerPrefsX.SetBool(gameplayControlTouch, value);
    }

    public static bool GetGameplayTouchControl()
    {
        return PlayerPrefsX.GetBool(gameplayControlTouch);
    }
    #endregion

    #region Level Lock

    public static readonly string levelLock = "{0}Lock";

    static string LevelLockKey(string levelName)
    {
        // Spaces are removed before formatting, so "Level 1" maps to the key "Level1Lock".
        return string.Format(levelLock, levelName.Replace(" ", string.Empty));
    }

    public static bool ExistsLevelLock(string levelName)
    {
        return PlayerPrefs.HasKey(LevelLockKey(levelName));
    }

    public static void SetLevelLock(string levelName, bool value)
    {
        PlayerPrefsX.SetBool(LevelLockKey(levelName), value);
    }

    public static bool GetLevelLock(string levelName)
    {
        return PlayerPrefsX.GetBool(LevelLockKey(levelName));
    }
    #endregion

    #region Level Complete

    public static readonly string levelComplete = "{0}Complete";

    static string LevelCompleteKey(string levelName)
    {
        // Uses the same space stripping as the lock key, so "Level 1" becomes "Level1Complete".
        return string.Format(levelComplete, levelName.Replace(" ", string.Empty));
    }

    public static bool ExistsLevelComplete(string levelName)
    {
        return PlayerPrefs.HasKey(LevelCompleteKey(levelName));
    }

    public static void SetLevelComplete(string levelName, bool value)
    {
        PlayerPrefsX.SetBool(LevelCompleteKey(levelName), value);
    }

    public static bool GetLevelComplete(string levelName)
    {
        return PlayerPrefsX.GetBool(LevelCompleteKey(levelName));
    }
    #endregion

    #region Powerups

    /// <summary>
    /// Powerup flags are global rather than per level, and this region has no Exists check.
    /// </summary>
    public static readonly string powerupMagnet = "powerupMagnet";
    public static readonly string powerupShield = "powerupShield";
    public static readonly string powerupFastKart = "powerupFastKart";

    public static void SetPowerupMagnet(bool value)
    {
        PlayerPrefsX.SetBool(powerupMagnet, value);
    }

    public static bool GetPowerupMagnet()
    {
        return PlayerPrefsX.GetBool(powerupMagnet);
    }

    public static void SetPowerupShield(bool value)
    {
        PlayerPrefsX.SetBool(powerupShield, value);
    }

    public static bool GetPowerupShield()
    {
        return PlayerPrefsX.GetBool(powerupShield);
    }

    public static void SetPowerupFastKart(bool value)
    {
        PlayerPrefsX.SetBool(powerupFastKart, value);
    }

    public static bool GetPowerupFastKart()
    {
        return PlayerPrefsX.GetBool(powerupFastKart);
    }
    #endregion

    #region Best Circuit Time

    public static readonly string bestCircuitTime = "{0}BestCircuitTime";

    public static string BestCircuitTimeKey(string levelName)
    {
        // Unlike the lock and complete keys, spaces are kept here, so "Level 1" gives "Level
        // 1BestCircuitTime".
        return string.Format(bestCircuitTime, levelName);
    }

    public static bool ExistsBestCircuitTime(string levelName)
    {
        return PlayerPrefs.HasKey(BestCircuitTimeKey(levelName));
    }

    public static void SetBestCircuitTime(string levelName, float time)
    {
        PlayerPrefs.SetFloat(BestCircuitTimeKey(levelName), time);
    }

    public static float GetBestCircuitTime(string levelName)
    {
        // Returns 0 for a level with no saved time; ExistsBestCircuitTime tells that apart from a
        // real record.
        return PlayerPrefs.GetFloat(BestCircuitTimeKey(levelName));
    }
    #endregion
}
