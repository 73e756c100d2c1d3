using UnityEngine;

/// <summary>
/// N ints kept in PlayerPrefs, the i-th under key + i, each starting at value.
/// </summary>
public class SuperArrayInt
{
    public int N;
    public int[] NUM;
    string key;

    public SuperArrayInt(int n, int value, string key)
    {
        N = n;
        this.key = key;
        NUM = new int[n];
        for (int i = 0; i < n; i++)
        {
            NUM[i] = PlayerPrefs.GetInt(key + i, value);
        }
    }

    public int Get(int index)
    {
        return NUM[index];
    }

    public void SetAndSave(int index, int v)
    {
        NUM[index] = v;
        PlayerPrefs.SetInt(key + index, v);
    }

    public void PlusAndSave(int index, int v)
    {
        SetAndSave(index, NUM[index] + v);
    }
}
