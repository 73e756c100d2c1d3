/// <summary>
/// A question board: Yes runs the callback and closes, No only closes.
/// </summary>
public class TWWarningYN : TWWarning
{
    public void OnClickYes()
    {
        OnClickOK();
    }

    public void OnClickNo()
    {
        OnClickClose();
    }
}
