/*
 * Runs one shop row for a pet level. Init looks up the pet's table entry by ID and fills in its
 * name, income per second, times-bought count and icon, then works out the prices. A coin purchase
 * and a diamond purchase each check the balance and a cap of 16 on the pet's stage. If both pass,
 * it records the pet, takes the currency, spawns the pet through PetManager and rebuilds the
 * income speed and header view. Only the coin path raises ShopPet.NUMBOUGHT, so only coin
 * purchases push up the later coin price.
 */
using UnityEngine;
using UnityEngine.UI;


public class AItem : MonoBehaviour {

    public Image icon;
    public Text name;
    public Text detail;
    public Text price_coin , price_diamond;
    public int ID;
    public st_pet ST_PET;

    /// <summary>
    /// Both values are cached by UpdatePrice, and the buy handlers compare balances against them,
    /// so Init or UpdatePrice must run before a click.
    /// </summary>
    float price,price_diamond_;//pow(1.15, buy) * base_cost

	// Use this for initialization
	void Start () 
    {

	}

    public void Init(int id)
    {
        ID = id;
        ST_PET = st_petTable.getst_petByID(ID);

        name.text = ST_PET.name;
        detail.text = MyGameData.COINtoTEXT(ST_PET.coin) + " suns/s  \r\nbought " + ShopPet.NUMBOUGHT.Get(ID) + " times";
        icon.sprite = PetManager.I.SPRITES_PRES[ID];

        UpdatePrice();

    }

    public void UpdatePrice()
    {
        // The coin price grows 15% for each earlier coin purchase: with a base price of 100 and 2
        // bought, 1.15^2 * 100 = 132.25.
        price = Mathf.Pow(1.15f,ShopPet.NUMBOUGHT.Get(ID)) * ST_PET.price;
        // The diamond price is the table value with no growth.
        price_diamond_ = ST_PET.price_diamond;
        price_coin.text = MyGameData.COINtoTEXT(price);
        price_diamond.text = price_diamond_.ToString();
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void OnClickBuyCOIN()
    {
        if (PlayerInfo.COIN.Get() >= price )
        {
            
               
                // A stage holds at most 16. For stage 0, GetNumberPetInStage counts the boxes on
                // the map as well as the pets.
                if (MyGameData.GetNumberPetInStage(ST_PET.stage) < 16)
                {

                    MyGameData.MY_PETS.PlusAndSave(ID, 1);
                    PlayerInfo.COIN.PlusAndSave(-price);
                    ShopPet.NUMBOUGHT.PlusAndSave(ID, 1);
                    // Init also refreshes the detail label's bought count.
                    Init(ID);
                    // New pets are added to the data before they are spawned, and SPEED is rebuilt
                    // from that data.
                    PetManager.I.AddAPet(ID, Vector3.zero * -9999999);

                    MyGameData.UpdateSPEED(0);
                    GamePlay.I.UpdateViewAll();
                }
                else
                {
                    TW.I.AddWarning(string.Empty, "It is too crowded, Let fusion more");
                }
           
        }
        else
        {
            TW.I.AddWarning(string.Empty, "Not engough suns");
        }
    }


    public void OnClickBuyDIAMOND()
    {
       
        if (PlayerInfo.DIAMOND.Get() >= price_diamond_)
        {
            if (MyGameData.GetNumberPetInStage(ST_PET.stage) < 16)
                {
                    MyGameData.MY_PETS.PlusAndSave(ID, 1);
                    PlayerInfo.DIAMOND.PlusAndSave(-price_diamond_);
                    // NUMBOUGHT is not changed on this path, so only the price labels are
                    // refreshed, not the detail label.
                    UpdatePrice();

                     PetManager.I.AddAPet(ID, Vector3.zero * -9999999);

                    MyGameData.UpdateSPEED(0);
                    GamePlay.I.UpdateViewAll();
                }
                else
                {
                    TW.I.AddWarning(string.Empty, "It is too crowded, Let fusion more");
                }
        }
        else
        {
            TW.I.AddWarning(string.Empty, "Not engough suns");
        }
    }
}
