using UnityEngine;

/// <summary>
/// A float kept in PlayerPrefs under key, like SuperInt.
/// </summary>
public class SuperFloat
{
    float value;
    string key;

    public SuperFloat(float value, string key)
    {
        this.key = key;
        this.value = PlayerPrefs.GetFloat(key, value);
    }

    public float Get()
    {
        return value;
    }

    public void PlusAndSave(float v)
    {
        value += v;
        Save();
    }

    void Save()
    {
        PlayerPrefs.SetFloat(key, value);
    }
}
