using UnityEngine;

/// <summary>
/// An int kept in PlayerPrefs under key: loaded when created (value when none is saved), written
/// back on every ...AndSave.
/// </summary>
public class SuperInt
{
    int value;
    string key;

    public SuperInt(int value, string key)
    {
        this.key = key;
        this.value = PlayerPrefs.GetInt(key, value);
    }

    public int Get()
    {
        return value;
    }

    public void SetAndSave(int v)
    {
        value = v;
        Save();
    }

    public void PlusAndSave(int v)
    {
        SetAndSave(value + v);
    }

    void Save()
    {
        PlayerPrefs.SetInt(key, value);
    }
}
