/*
 * Drives the main scene. On start it credits offline earnings and delivers boxes, and a coroutine
 * then adds the current income speed to the coin balance once a second. Update handles dragging
 * pets, taps on boxes, and the offer to sell a level-19 pet for one red diamond; pet input is
 * ignored while any of the three dialogs it tracks is set. Escape asks to quit, and quitting
 * schedules local notifications. Other classes reach it through the static I, which Awake assigns.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{

    public static GamePlay I;
    void Awake()
    {
        I = this;
        BOXES_TIME = ShopItem.get_boxes_time();
        OFFLINE_HOURS = ShopItem.get_offline_hours();
        BOX_CHANCE = ShopItem.get_box_chance();
    }
    public Text TEXT_COIN;
    public Text TEXT_DIAMOND;
    public Text TEXT_COIN_SPEED;
    public Text TEXT_DIAMOND_RED;

    /// <summary>
    /// Read once from ShopItem in Awake and shared statically.
    /// </summary>
    public static float BOXES_TIME;
    public static float OFFLINE_HOURS;
    public static int BOX_CHANCE;

    TWWarningYN tw;
    TWWarningYN twsellPetWN;
    TWWarning twofflineWN;
    Pet sellingPet;

    /// <summary>
    /// Holds the coins credited for the offline period. Start shows this amount, so
    /// UpdateTheTimeFromLastTime must run before the message is built.
    /// </summary>
    float value;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(autoupdatespeed());
        UpdateViewAll();
        UpdateTheTimeFromLastTime();
        twofflineWN = TW.I.AddWarning(string.Empty, "You get " + MyGameData.COINtoTEXT(value) +" suns during the offline time");
    }

  
    public void UpdateTheTimeFromLastTime()
    {

        double totalseconds = (PlayerInfo.TIME_NOW - PlayerInfo.TIME_LAST).TotalSeconds;

        Debug.Log(totalseconds + " " + PlayerInfo.HARVEST_SECONDS.Get());

        // Offline time is capped at HARVEST_SECONDS: if 10,000 s passed and the cap is 7,200,
        // income is paid for 7,200 s.
        if (totalseconds > PlayerInfo.HARVEST_SECONDS.Get())
        {
            totalseconds = PlayerInfo.HARVEST_SECONDS.Get();
        }

        // Speed is rebuilt from the saved pet counts before it is multiplied. The current time is
        // saved so the next launch measures from now.
        MyGameData.UpdateSPEED(0);

        PlayerInfo.ForceSaveCurrentTime();

        // The result is truncated to a whole number: 7,200 s at 2.5 suns/s gives 18,000.
        value = (int)(totalseconds * MyGameData.SPEED);
        PlayerInfo.COIN.PlusAndSave(value);



        //check from lastime
        int free_slots = 16 - MyGameData.GetNumberPetInStage_Firsttime(0);



        // Free slots are 16 minus the boxes and the pets in levels 0 to 5. Boxes arrive one per
        // BOX_COME_SECONDS, capped at the free slots: 3,000 s at 600 s per box gives 5 boxes, or
        // fewer if fewer slots are free.
        if (free_slots > 0)
        {
            int boxes = (int)(totalseconds / PlayerInfo.BOX_COME_SECONDS.Get());
            if (boxes > free_slots)
            {
                boxes = free_slots;
            }


            // When the first stage is completely empty, exactly 2 boxes are delivered whatever the
            // elapsed time, together with a message about the delivery interval.
            if (free_slots == 16)
            {
                boxes = 2;
                TW.I.AddWarning(string.Empty, "The box will delivery every " + PlayerInfo.BOX_COME_SECONDS.Get() + " seconds");
            }

            Debug.Log("aaaaaaaaaaaa=" + boxes);
            for (int i = 0; i < boxes; i++)
                BoxManager.I.AddABox(true);

        }


    }




    public void UpdateViewAll()
    {
        UpdateViewSpeed();
        TEXT_DIAMOND.text = PlayerInfo.DIAMOND.Get().ToString();
        TEXT_DIAMOND_RED.text = PlayerInfo.DIAMOND_RED.Get().ToString();
    }

    public void UpdateViewSpeed()
    {
        TEXT_COIN_SPEED.text = (MyGameData.COINtoTEXT(MyGameData.SPEED) + "/s");
    }

    /// <summary>
    /// Loops for the life of the component. Each second it saves the time, adds one second's worth
    /// of SPEED and refreshes the coin label, which UpdateViewAll does not touch.
    /// </summary>
    IEnumerator autoupdatespeed()
    {
        while (true)
        {
            PlayerInfo.ForceSaveCurrentTime();
            PlayerInfo.COIN.PlusAndSave(MyGameData.SPEED);
            TEXT_COIN.text = MyGameData.COINtoTEXT(PlayerInfo.COIN.Get());


            yield return new WaitForSeconds(1);
        }
    }

    
    // Update is called once per frame
    void Update()
    {
        // Pet input runs only when the quit, sell and offline dialog fields are all null.
        if (twsellPetWN == null && tw == null && twofflineWN == null)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D hit =  Physics2D.GetRayIntersection(ray);
                if (hit.collider != null)
                {
                    // The previously selected pet is deselected before the new hit is taken.
                    if (PET_SELECTED != null)
                    {
                        PET_SELECTED.is_select = false;
                    }
                    PET_SELECTED = hit.collider.gameObject.GetComponent<Pet>();
                    if (PET_SELECTED)
                    {
                        PET_SELECTED.is_select = true;
                        HTSoundEffect.Instance().PlayEffect("touch", 1);
                        is_mouse_down = true;
                      
                        // The pet's start position and the pointer's orthographic position are
                        // stored, so a drag moves the pet by the pointer's offset instead of
                        // snapping it under the pointer.
                        pet_old_pos = PET_SELECTED.transform.localPosition;
                        ortho_mousedown_pos = TO.Pixel2Ortho(Input.mousePosition);

                        // The pet's running tween is stopped so a wander move cannot fight the
                        // drag.
                        iTween.Stop(PET_SELECTED.gameObject);

                        // A level-19 pet is not dragged; touching it opens the sell offer instead.
                        if (PET_SELECTED.LEVEL == 19)
                        {
                            is_mouse_down = false;
                            DoUpdateFinalPet(PET_SELECTED);
                        }
                    }
                    else
                    {
                        is_mouse_down = false;
                        OnRayNotPet(hit.collider.gameObject);
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // On release, OnDropAPet may fuse the pet with a same-level pet within 1 unit, and
                // onmovedone sends it back inside the map if it was dropped outside.
                if (PET_SELECTED != null)
                {
                    PET_SELECTED.is_select = false;
                    PET_SELECTED.onmovedone();
                    PetManager.I.OnDropAPet(PET_SELECTED);
                    PET_SELECTED = null;
                }
                is_mouse_down = false;
            }
            else if (is_mouse_down)
            {
                if (PET_SELECTED == null)
                {
                    is_mouse_down = false;
                    return;
                }
                // Facing follows the horizontal drag direction and is left unchanged when x did
                // not move.
                last_x = PET_SELECTED.transform.localPosition.x;
                PET_SELECTED.transform.localPosition = pet_old_pos + TO.Pixel2Ortho(Input.mousePosition) - ortho_mousedown_pos;
                
                if(PET_SELECTED.transform.localPosition.x > last_x)
                {
                    PET_SELECTED.transform.localEulerAngles = Pet.ROTATIONRIGHT;
                }
                else if(PET_SELECTED.transform.localPosition.x < last_x)
                {
                    PET_SELECTED.transform.localEulerAngles = Pet.ROTATIONLEFT;
                }
            }
        }


        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The check keeps more than one quit dialog from opening.
            if (tw == null)
            {
                tw = TW.I.AddWarningYN(string.Empty, "Do you want to quit?", quit);
            }
        }
    }

    public void quit()
    {
        SA_Singleton<UM_NotificationController>.instance.CancelAllLocalNotifications();
        // Two reminders are scheduled, one after HARVEST_SECONDS and one after 8 * 3600.
        SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification("Plant Evolution", "Hey! It's time to get suns!", PlayerInfo.HARVEST_SECONDS.Get());
        SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification("Plant Evolution", "Hey! It's time to get suns!", 8 * 3600);
        
        Application.Quit();
    }
    public Pet PET_SELECTED;
    public bool is_mouse_down;
    Vector3 ortho_mousedown_pos;
    Vector3 pet_old_pos;
    float last_x;

    public void DoUpdateFinalPet(Pet pet)
    {
        // Only one sell dialog can exist at a time. The pet is kept in sellingPet so onclickyes
        // knows what to remove.
        if (twsellPetWN == null)
        {
            sellingPet = pet;
            twsellPetWN = TW.I.AddWarningYN(string.Empty, "Do you want to sell this pet for 1 STAR", onclickyes);
        }
    }
    void onclickyes()
    {
        // The object is destroyed after 0.25 s, while the count change and the reward apply at
        // once.
        Destroy(sellingPet.gameObject, 0.25f);

        MyGameData.MY_PETS.PlusAndSave(19, -1);
        PlayerInfo.DIAMOND_RED.PlusAndSave(1);

        I.UpdateViewAll();
    }

    public void OnRayNotPet(GameObject g)
    {
        // Boxes are recognised by the "box" tag.
        if (g.tag == "box")
        {
            Box box = g.GetComponent<Box>();
            box.OnBreak();
        }
    }





    public void ClickBXH()
    {
        HTAdMob.TryToShow_AdmobInter(25);
        SA_Singleton<UM_GameServiceManager>.instance.Connect();
        // The score is the highest owned level index plus the red diamond count: level 12 with 3
        // red diamonds submits 15.
        SA_Singleton<UM_GameServiceManager>.instance.SubmitScore("UM_LeaderBoar", (long)(MyGameData.GetMaxLevel() + PlayerInfo.DIAMOND_RED.Get()));
        SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI("UM_LeaderBoar");
    }
}
