/*
 * Creates and tracks pets and handles fusion. On start it spawns one pet for each owned unit in
 * MyGameData.MY_PETS. AddAPet places each pet under its stage's map and adds it to PETS and the
 * stage count. When a dropped pet lands within 1 unit of another pet of the same level, GopLevel
 * merges them. Both tween to the midpoint and are destroyed, then a pet one level higher appears
 * there and the counts and income speed are updated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PetManager : MonoBehaviour {

    public Sprite[] SPRITES_PRES;
    public Object prefap_pet;
    public static PetManager I;
    public Map MAP;

    public List<Pet> PETS = new List<Pet>();

	// Use this for initialization

    void Awake()
    {
        I = this;
        if (MAP == null)
        {
            MAP = GetComponent<Map>();
        }
    }

	void Start () 
    {
        Initpets();
        MyGameData.DebugLog();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void Initpets()
    {
        for (int i = 0; i < MyGameData.MY_PETS.N; i++)
        {
            for (int j = 0; j < MyGameData.MY_PETS.Get(i); j++)
            {
                AddAPet(i, Vector3.zero * -9999999);
            }
        }
    }


    public Pet AddAPet_InGame(int level, Vector3 pos)
    {
        Pet pet = AddAPet(level, pos);
        // The new pet is parented to the visible map first, so it appears where the fusion
        // happened even if its stage belongs to another map.
        pet.transform.SetParent(Map.I.MAPS[Map.I.CURRENT_MAP_INDEX.Get()].transform);

        
        // Fusing two level-5 pets on map 0 gives level 6, stage 1, so that pet animates away to
        // map 1.
        if ((level / 6) > Map.I.CURRENT_MAP_INDEX.Get())
        {
            StartCoroutine(movethispettoupdatespace(pet));
        }
        return pet;
    }

    IEnumerator movethispettoupdatespace(Pet pet)
    {
        

        Animator anim = pet.GetComponent<Animator>();
        if(anim != null)
        {
            anim.enabled = false;
        }
        // The collider is off during the animation so the pointer raycast cannot hit the pet. It
        // is turned back on after 0.6 s, just past the 0.5 s tween.
        pet.collider2D.enabled = false;
        iTween.ValueTo(pet.gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "onupdate", "movethispettoupdatespace_valueto"));
        yield return new WaitForSeconds(0.6f);
        pet.collider2D.enabled = true;
        // Scale and color are reset because the animation left alpha at 0 and scale at 20.
        pet.transform.SetParent(Map.I.MAPS[pet.LEVEL / 6].transform);
        pet.transform.localScale = Vector3.one;
        pet.SPRITERENDERER.color = Color.white;

        if (anim != null)
        {
            anim.enabled = true;
        }
    }

    public Pet AddAPet(int level, Vector3 pos)
    {
        int floor = level / 6;
        // The stage index is level / 6, so levels 0–5 go to map 0 and levels 6–11 to map 1.
        Map.I.MAPS_COUNT[floor]++;

        GameObject obj = Instantiate(prefap_pet) as GameObject;
        obj.transform.SetParent(MAP.MAPS[floor].transform);
        obj.transform.localScale = Vector3.one;
        Pet pet = obj.GetComponent<Pet>();

        pet.Init(level);

        PETS.Add(pet);

        // A position whose x is at or below -1000 is not applied, and the pet keeps its
        // instantiated position.
        if (pos.x > -1000)
        {
            pet.transform.localPosition = pos;
        }

        return pet;
    }


    public void OnDropAPet(Pet PET)
    {
        for (int i = 0; i < PETS.Count; i++)
        {
            // Takes the first other pet in the list with the same level within 1 world unit, so at
            // most one merge happens per drop.
            if (PETS[i] != PET && PETS[i].LEVEL == PET.LEVEL && Vector3.Distance(PET.transform.position, PETS[i].transform.position)  <  1)
            {
                GopLevel(PET,PETS[i]);
                break;
            }
        }
    }

    public void GopLevel(Pet pet0, Pet pet1)
    {
        pet0.is_select = pet1.is_select = false;

        // Both pets leave PETS at once so neither can be matched again while they animate.
        PETS.Remove(pet0);
        PETS.Remove(pet1);
        Vector3 middle = (pet0.transform.position + pet1.transform.position) / 2;
        HTSoundEffect.Instance().PlayEffect("fusion", 1);
        iTween.MoveTo(pet0.gameObject, iTween.Hash("position", middle, "time", 0.25f, "oncomplete", "ongopdone"));
        iTween.MoveTo(pet1.gameObject, iTween.Hash("position", middle, "time", 0.25f, "oncomplete", "ongopdone"));

        // Destroy after 0.25 s matches the tween time; ongopdone also destroys each pet when its
        // tween completes.
        Destroy(pet0.gameObject, 0.25f);
        Destroy(pet1.gameObject, 0.25f);

        StartCoroutine(GopLevel_(pet0, pet1, middle));
   
    }

    IEnumerator GopLevel_(Pet pet0, Pet pet1, Vector3 pos)
    {
        // The wait must stay under 0.25 s, because pet0.LEVEL is read below and pet0 is destroyed
        // at 0.25 s.
        yield return new WaitForSeconds(0.15f);
        Map.I.MAPS_COUNT[pet0.LEVEL / 6] -= 2;
        MyGameData.MY_PETS.PlusAndSave(pet0.LEVEL, -2);
        // The count is clamped to 0 if the saved count was below 2.
        if (MyGameData.MY_PETS.Get(pet0.LEVEL) < 0)
        {
            MyGameData.MY_PETS.SetAndSave(pet0.LEVEL, 0);
        }
        // The higher level's count is raised before UpdateSPEED(0) rebuilds the speed from the
        // counts.
        MyGameData.MY_PETS.PlusAndSave(pet0.LEVEL + 1 , 1);
        Pet pet = AddAPet_InGame(pet0.LEVEL + 1, pos);
        pet.is_need_to_set_pos = false;



        EffectManager.I.AddEffect("fx_gop", pos, 2, false);

        MyGameData.UpdateSPEED(0);
        MyGameData.DebugLog();
    }
}
