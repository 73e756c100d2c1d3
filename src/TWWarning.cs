using UnityEngine.UI;

/// <summary>
/// A message board: OK runs the callback, if any, and closes.
/// </summary>
public class TWWarning : TWBoard
{
    public Text title;
    public Text content;
    public System.Action callback;

    public void OnClickOK()
    {
        if (callback != null)
        {
            callback();
        }
        OnClickClose();
    }
}
