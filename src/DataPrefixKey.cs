/*
 * Builds a storage key by joining a serialized prefix with a caller's value; for example, "coins_"
 * and "Level 2" give "coins_Level 2".
 */
using UnityEngine;

[System.Serializable]
public class DataPrefixKey
{
    [SerializeField]
    string prefix;

    public DataPrefixKey(string prefix)
    {
        this.prefix = prefix;
    }

    public string Get(string value)
    {
        return string.Format("{0}{1}", prefix, value);
    }
}
