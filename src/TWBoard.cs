using UnityEngine;

/// <summary>
/// Base of the boards: placed on TW's canvas when it starts, destroyed when closed, so a reference
/// to a closed board reads as null.
/// </summary>
public class TWBoard : MonoBehaviour
{
    protected void Start()
    {
        transform.SetParent(TW.I.transform);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }
}
