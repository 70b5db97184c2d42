/*
 * Wraps one PlayerPrefs key together with a declared PropertyType and a default value. Each typed
 * setter, getter and SetDefault call first checks that its type matches the declared one. On a
 * mismatch it does nothing or returns a fixed fallback, so storage is left untouched. Booleans go
 * through PlayerPrefsX, and the other types use PlayerPrefs directly.
 */
using UnityEngine;

[System.Serializable]
public class DataProperty
{
    [SerializeField]
    string key;

    [SerializeField]
    PropertyType type;

    [SerializeField]
    int defaultInt;

    [SerializeField]
    bool defaultBool;

    [SerializeField]
    float defaultFloat;

    [SerializeField]
    string defaultString;

    /// <summary>
    /// Each constructor sets only the default that matches its parameter, and the other defaults
    /// stay 0, false or null. A literal 0 binds to the int overload, so a Float property needs 0f
    /// to get a float default.
    /// </summary>
    public DataProperty(string key, PropertyType type)
    {
        this.key = key;
        this.type = type;
    }

    public DataProperty(string key, PropertyType type, int defaultInt)
    {
        this.key = key;
        this.type = type;

        this.defaultInt = defaultInt;
    }

    public DataProperty(string key, PropertyType type, bool defaultBool)
    {
        this.key = key;
        this.type = type;

        this.defaultBool = defaultBool;
    }

    public DataProperty(string key, PropertyType type, float defaultFloat)
    {
        this.key = key;
        this.type = type;

        this.defaultFloat = defaultFloat;
    }

    public DataProperty(string key, PropertyType type, string defaultString)
    {
        this.key = key;
        this.type = type;

        this.defaultString = defaultString;
    }

    /// <summary>
    /// True if the key holds any stored value, whatever its type.
    /// </summary>
    public bool Exists
    {
        get
        {
            return PlayerPrefs.HasKey(key);
        }
    }

    public void SetInt(int value)
    {
        if (type != PropertyType.Int) return;

        PlayerPrefs.SetInt(key, value);
    }

    public void SetBool(bool value)
    {
        if (type != PropertyType.Bool) return;

        PlayerPrefsX.SetBool(key, value);
    }

    public void SetFloat(float value)
    {
        if (type != PropertyType.Float) return;

        PlayerPrefs.SetFloat(key, value);
    }

    public void SetString(string value)
    {
        if (type != PropertyType.String) return;

        PlayerPrefs.SetString(key, value);
    }

    public int GetInt()
    {
        // On a type mismatch this returns -1, which cannot be told apart from a stored -1.
        if (type != PropertyType.Int) return -1;
        return PlayerPrefs.GetInt(key);
    }

    public bool GetBool()
    {
        if (type != PropertyType.Bool) return false;
        return PlayerPrefsX.GetBool(key);
    }

    public float GetFloat()
    {
        if (type != PropertyType.Float) return -1;
        return PlayerPrefs.GetFloat(key);
    }

    public string GetString()
    {
        if (type != PropertyType.String) return string.Empty;
        // Returns empty on a type mismatch; a missing key also reads as empty from PlayerPrefs.
        return PlayerPrefs.GetString(key);
    }

    public void SetDefaultInt()
    {
        if (type != PropertyType.Int) return;

        PlayerPrefs.SetInt(key, defaultInt);
    }

    public void SetDefaultBool()
    {
        if (type != PropertyType.Bool) return;

        PlayerPrefsX.SetBool(key, defaultBool);
    }

    public void SetDefaultFloat()
    {
        if (type != PropertyType.Float) return;

        PlayerPrefs.SetFloat(key, defaultFloat);
    }

    public void SetDefaultString()
    {
        if (type != PropertyType.String) return;

        PlayerPrefs.SetString(key, defaultString);
    }
}
