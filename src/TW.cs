using UnityEngine;

/// <summary>
/// Opens the boards (warnings, yes/no questions and the free gems board) from their prefabs on the
/// canvas that holds it.
/// </summary>
public class TW : MonoBehaviour
{
    public static TW I;
    public Object prefap_warning;
    public Object prefap_warningYN;
    public Object prefap_freegem;

    void Awake()
    {
        I = this;
    }

    public TWWarning AddWarning(string title, string content, System.Action callback = null)
    {
        return Show<TWWarning>(prefap_warning, title, content, callback);
    }

    public TWWarningYN AddWarningYN(string title, string content, System.Action callback)
    {
        return Show<TWWarningYN>(prefap_warningYN, title, content, callback);
    }

    public TWFreeGem AddFreeGem()
    {
        // The component is null if the prefab has no TWFreeGem.
        GameObject obj = Instantiate(prefap_freegem) as GameObject;
        return obj.GetComponent<TWFreeGem>();
    }

    /// <summary>
    /// prefap must carry a T whose title and content are linked, else setting them throws.
    /// </summary>
    T Show<T>(Object prefap, string title, string content, System.Action callback) where T : TWWarning
    {
        GameObject obj = Instantiate(prefap) as GameObject;
        T board = obj.GetComponent<T>();
        // Set on the clone at once, before its Start runs.
        board.title.text = title;
        board.content.text = content;
        board.callback = callback;
        return board;
    }
}
