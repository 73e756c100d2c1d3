using UnityEngine;

/// <summary>
/// The coins that plants pop: each rises from the plant and goes.
/// </summary>
public class CoinManager : MonoBehaviour
{
    public static CoinManager I;
    public Sprite[] SPRITES;

    void Awake()
    {
        I = this;
    }

    public void AddACoinUp(int index, Vector3 pos)
    {
        GameObject coin = new GameObject("Coin");
        coin.AddComponent<SpriteRenderer>().sprite = SPRITES[index];
        coin.transform.SetParent(transform);
        coin.transform.position = pos;
        iTween.MoveTo(coin, iTween.Hash("position", pos + new Vector3(0, 1, 0), "time", 1));
        Destroy(coin, 1);
    }
}
