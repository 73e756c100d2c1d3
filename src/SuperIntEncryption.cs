using UnityEngine;

/// <summary>
/// An int kept in PlayerPrefs as ToString's text, so the saved value is not the plain number.
/// ToInt(ToString(v)) is v for every int; empty text gives the value the constructor was given.
/// </summary>
public class SuperIntEncryption
{
    const int MASK = 0x5A3C96E1;
    int value;
    int default_value;
    string key;

    public SuperIntEncryption(int value, string key)
    {
        this.key = key;
        default_value = value;
        this.value = ToInt(PlayerPrefs.GetString(key, string.Empty));
    }

    public int Get()
    {
        return value;
    }

    public void SetAndSave(int v)
    {
        value = v;
        PlayerPrefs.SetString(key, ToString(v));
    }

    public string ToString(int v)
    {
        return (v ^ MASK).ToString("X8");
    }

    public int ToInt(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return default_value;
        }
        return System.Convert.ToInt32(text, 16) ^ MASK;
    }
}
