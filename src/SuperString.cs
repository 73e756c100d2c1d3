using UnityEngine;

/// <summary>
/// A string kept in PlayerPrefs under key: Set changes STR, Save writes it.
/// </summary>
public class SuperString
{
    public string STR;
    string key;

    public SuperString(string value, string key)
    {
        this.key = key;
        STR = PlayerPrefs.GetString(key, value);
    }

    public void Set(string value)
    {
        STR = value;
    }

    public void Save()
    {
        PlayerPrefs.SetString(key, STR);
    }
}
