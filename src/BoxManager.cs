using UnityEngine;
using System.Collections;

/// <summary>
/// Delivers boxes to floor 0: one every BOX_COME_SECONDS while floor 0 has room for them.
/// </summary>
public class BoxManager : MonoBehaviour
{
    public static BoxManager I;
    public Object prefap_box;
    public int NUM_BOX;

    void Awake()
    {
        I = this;
    }

    void Start()
    {
        StartCoroutine(delivery());
    }

    IEnumerator delivery()
    {
        while (true)
        {
            // Read each time, so an upgrade bought in the shop takes effect at once.
            yield return new WaitForSeconds(PlayerInfo.BOX_COME_SECONDS.Get());
            if (MyGameData.GetNumberPetInStage(0) < 16)
            {
                AddABox(false);
            }
        }
    }

    /// <summary>
    /// A box at a random point of floor 0: there at once when is_now, else dropped in from above.
    /// </summary>
    public void AddABox(bool is_now)
    {
        NUM_BOX++;
        GameObject box = Instantiate(prefap_box) as GameObject;
        box.transform.SetParent(Map.I.MAPS[0].transform);
        box.transform.localScale = Vector3.one;
        Vector3 pos = Map.I.RandomApos();
        if (is_now)
        {
            box.transform.localPosition = pos;
        }
        else
        {
            box.transform.localPosition = new Vector3(pos.x, pos.y + 8, pos.z);
            iTween.MoveTo(box, iTween.Hash("position", pos, "islocal", true, "time", 0.5f));
        }
    }
}
