using UnityEngine;

/// <summary>
/// A family of stored values whose key is a prefix plus a name, as DataPrefixKey makes it. Each
/// value follows the type rule of DataProperty.
/// </summary>
[System.Serializable]
public class DataPrefixProperty
{
    [SerializeField]
    DataPrefixKey key;

    [SerializeField]
    PropertyType type;

    [SerializeField]
    int defaultInt;

    public DataPrefixProperty(string prefix, PropertyType type, int defaultInt)
    {
        key = new DataPrefixKey(prefix);
        this.type = type;

        this.defaultInt = defaultInt;
    }

    DataProperty Property(string name)
    {
        return new DataProperty(key.Get(name), type, defaultInt);
    }

    public void SetInt(string name, int value)
    {
        Property(name).SetInt(value);
    }

    public int GetInt(string name)
    {
        return Property(name).GetInt();
    }
}
