/*
 * Shows one upgradeable shop entry and lets the player buy its next level. Init loads the table
 * row for the ID, and UpdatePrice then writes the description and price for the current level. The
 * buy handlers spend coins or diamonds, save the raised level, refresh the text, push the new
 * derived values through ShopItem.UpdateSavedData and redraw the game view. The prices are cached
 * in fields by UpdatePrice, so each purchase is checked against the price from the last refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class AItem_Item : MonoBehaviour {
	public Image icon;
	public Text name;
	public Text detail;
	public Text price_coin;
	public Text price_diamond;

	public int ID;
	public st_shopitem ST_SHOP_ITEM;
	private float price;
	private float price_diamond_;
	private int MY_LEVEL;
	public Button button_buy_coin;
	public Button button_buy_diamond;

	// Use this for initialization
	void Start () {
		// An ID of -1 leaves the entry unset, so a spawner can call Init later with the real ID.
		if (ID == -1)
			return;
		Init (ID);

	}

	public void Init(int id)
	{
		ID = id;
		ST_SHOP_ITEM = st_shopitemTable.getst_shopitemByID (ID);
		name.text = ST_SHOP_ITEM.name;

		// The level indexes both the value and the price arrays of the row.
		MY_LEVEL = ShopItem.LEVELS.Get (ID);

		UpdatePrice ();
	}

	public void UpdatePrice()
	{
		MY_LEVEL = ShopItem.LEVELS.Get (ID);

		// Only IDs 0, 1 and 2 get a description; any other ID leaves the detail text as it was.
		switch (ID) {
		case 0:
			detail.text = "Delivery after " + ST_SHOP_ITEM.value [MY_LEVEL] + " second\r\n" + "Current Level: " + MY_LEVEL;
			break;
		case 1:
			detail.text = "Get offline sun after "+ST_SHOP_ITEM.value[MY_LEVEL]+" hours\r\n"+"Current Level: "+MY_LEVEL;
			break;
		case 2:
			detail.text = "You have chance to get plants level "+ST_SHOP_ITEM.value[MY_LEVEL]+"\r\n"+"Current Level: "+MY_LEVEL;
			break;
		}

		// An is_diamond of 1 means gem pricing and hides the coin button; any other value means
		// coin pricing and hides the gem button. Level 5 or above shows "Fully", so the price
		// array is read only for levels 0 to 4.
		if (ST_SHOP_ITEM.is_diamond == 1) {
			if (MY_LEVEL < 5) {
				price_diamond_ = ST_SHOP_ITEM.price [MY_LEVEL];
				price_diamond.text = price_diamond_.ToString ();
			} else {
				price_diamond.text = "Fully";
			}
						
			button_buy_coin.gameObject.SetActive (false);

		} else {
			if (MY_LEVEL < 5) {
				price = ST_SHOP_ITEM.price [MY_LEVEL];
				price_coin.text = MyGameData.COINtoTEXT (price);
			} else {
				price_coin.text = "Fully";
			}
						
			button_buy_diamond.gameObject.SetActive (false);

		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	 
	public void OnClickBuyCOIN()
	{
		// The level is read again here so that an item already at level 5 is not charged.
		MY_LEVEL = ShopItem.LEVELS.Get (ID);
		if (MY_LEVEL >= 5)
			return;
		if (PlayerInfo.COIN.Get () >= price) {
			PlayerInfo.COIN.PlusAndSave (-price);
			// UpdatePrice must run after the level is raised, so that the next price shown and
			// cached belongs to the new level.
			ShopItem.LEVELS.PlusAndSave (ID,1);
			UpdatePrice ();
			ShopItem.UpdateSavedData();
			GamePlay.I.UpdateViewAll ();
		} else {
			TW.I.AddWarning (string.Empty, "Not engough sun", null);
		}
	}

	public void OnClickBuyDIAMOND()
	{
		MY_LEVEL = ShopItem.LEVELS.Get (ID);
		if (MY_LEVEL >= 5)
			return;
		if (PlayerInfo.DIAMOND.Get () >= price_diamond_) {
			PlayerInfo.DIAMOND.PlusAndSave (-price_diamond_);
			ShopItem.LEVELS.PlusAndSave (ID,1);
			UpdatePrice ();
			ShopItem.UpdateSavedData();
			GamePlay.I.UpdateViewAll ();
		} else {
			TW.I.AddWarning (string.Empty, "Not engough gem", null);
		}
	}

}
