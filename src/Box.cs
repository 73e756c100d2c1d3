using UnityEngine;

/// <summary>
/// A delivered box: tapped, it opens into a plant of a level from 0 to the box level.
/// </summary>
public class Box : MonoBehaviour
{
    public void OnBreak()
    {
        BoxManager.I.NUM_BOX--;
        int level = Random.Range(0, PlayerInfo.BOX_CHANCE.Get() + 1);
        MyGameData.MY_PETS.PlusAndSave(level, 1);
        PetManager.I.AddAPet(level, transform.localPosition).is_need_to_set_pos = false;
        MyGameData.UpdateSPEED(0);
        GamePlay.I.UpdateViewAll();
        Destroy(gameObject);
    }
}
