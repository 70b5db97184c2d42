// Stand-in for PlayerPrefsX, an outside helper script: bools stored as 1 or 0 through PlayerPrefs
// under the very key given, so PlayerPrefs.HasKey sees them.
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    /// <summary>
    /// A missing key reads false.
    /// </summary>
    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name) == 1;
    }
}
