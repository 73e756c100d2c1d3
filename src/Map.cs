/*
 * Holds the stage maps and shows one of them at a time. GoUp and GoDown change the stored current
 * index and animate the switch: the old map scales out while the new one scales in 0.35 s later.
 * SetMap settles the final state when the tweens complete. Each map is the parent of its stage's
 * pets, and MAPS_COUNT tracks how many pets each holds. RandomApos picks a point inside the
 * rectangle spanned by POINT_START and POINT_END.
 */
using UnityEngine;

public class Map : MonoBehaviour
{

    public Transform POINT_START, POINT_END;




    public static Map I;

    public GameObject[] MAPS;

    public SuperInt CURRENT_MAP_INDEX;
    public int PREVIOUS_MAP_INDEX;
    /// <summary>
    /// Holds the pet count per map, sized to MAPS in Awake. PetManager raises it when adding pets
    /// and lowers it on fusion.
    /// </summary>
    public int[] MAPS_COUNT;

    void Awake()
    {
        MAPS_COUNT = new int[MAPS.Length];
        CURRENT_MAP_INDEX = new SuperInt(0, "fds");
        PREVIOUS_MAP_INDEX = CURRENT_MAP_INDEX.Get();
        I = this;
    }

    // Use this for initialization
    void Start()
    {
        SetMap();
    }

    // Update is called once per frame
    void Update()
    {
     

    }

    bool is_moving;
    /// <summary>
    /// is_moving blocks a second switch until SetMap runs when a tween completes.
    /// </summary>
    public void GoUp()
    {
        if(is_moving)
        {
            return;
        }
        if (CURRENT_MAP_INDEX.Get() < MAPS.Length - 1)
        {
            is_moving = true;
            PREVIOUS_MAP_INDEX = CURRENT_MAP_INDEX.Get();

            CURRENT_MAP_INDEX.PlusAndSave(1);
            // Going up, the previous map shrinks from scale 1 to 0 over 0.5 s. The new map shrinks
            // from 5 to 1 over 0.4 s starting 0.35 s later. Both tweens call SetMap when they
            // finish.
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0f, "time", 0.5f, "onupdate", "scaling_previous", "oncomplete", "SetMap"));
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 5, "to", 1f, "time", 0.4f,"delay",0.35f, "onupdate", "scaling_current", "oncomplete", "SetMap"));
        }
    }
    public void GoDown()
    {
        if (is_moving)
        {
            return;
        }
        if (CURRENT_MAP_INDEX.Get() > 0)
        {
            is_moving = true;
            PREVIOUS_MAP_INDEX = CURRENT_MAP_INDEX.Get();
            CURRENT_MAP_INDEX.PlusAndSave(-1);
            // Going down reverses this: the previous map grows from 1 to 5 and the new one grows
            // from 0 to 1.
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 5f, "time", 0.5f, "onupdate", "scaling_previous", "oncomplete", "SetMap"));
            iTween.ValueTo(this.gameObject, iTween.Hash("from",0, "to",  1f, "time", 0.4f, "delay", 0.35f, "onupdate", "scaling_current", "oncomplete", "SetMap"));
        }
    }


    void scaling_previous(float v)
    {
        // The previous map is reactivated if it is hidden, so its scale-out stays visible.
        if (!MAPS[PREVIOUS_MAP_INDEX].active)
        {
            MAPS[PREVIOUS_MAP_INDEX].SetActive(true);
        }
        MAPS[PREVIOUS_MAP_INDEX].transform.localScale = Vector3.one * v;
    }
    void scaling_current(float v)
    {
        MAPS[CURRENT_MAP_INDEX.Get()].transform.localScale = Vector3.one *v;
    }

    public void SetMap()
    {
        // Every map is hidden and reset to scale 1 before the current one is shown, which clears
        // any leftover tween scaling.
        for (int i = 0; i < MAPS.Length; i++)
        {
            MAPS[i].SetActive(false);
            MAPS[i].transform.localScale = Vector3.one;
        }
        MAPS[CURRENT_MAP_INDEX.Get()].SetActive(true);

        // Pets on the newly shown map restart their wander and coin coroutines, because Unity
        // stops coroutines when their object is deactivated.
        Pet[] pets = MAPS[CURRENT_MAP_INDEX.Get()].GetComponentsInChildren<Pet>();

        foreach (Pet pet in pets)
            pet.TryToStartCoroutines();

        is_moving = false;
    }

    public Vector3 RandomApos()
    {
        float y_pos = Random.Range(I.POINT_START.position.y, I.POINT_END.position.y);
        // Depth follows the vertical position: y = 500 gives z = -2 + 0.5 = -1.5.
        return new Vector3(Random.Range(I.POINT_START.position.x, I.POINT_END.position.x), y_pos, -2 + y_pos / 1000.0f);
    }
}
