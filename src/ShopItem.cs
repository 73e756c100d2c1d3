/*
 * Runs the upgrade shop panel and owns LEVELS, the static store of each upgrade's level. Each of
 * the three static getters reads one upgrade's level, looks up its table value and saves that
 * value into player data. UpdateSavedData runs all three getters. They create LEVELS themselves if
 * Awake has not run yet. The panel slides between its local origin and 600 units up on each
 * toggle.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopItem : MonoBehaviour {
	public static ShopItem I;
	public static SuperArrayInt LEVELS;

	public Object prefap;
	public Transform view;
	public RectTransform view_recttranform;
	public UnityEngine.UI.GridLayoutGroup view_gridlayout;

	public List<AItem> ITEMS = new List<AItem>();
	private bool is_show;
	static Vector3 pos_end_show = new Vector3 (0, 600, 0);
	// Use this for initialization
	void Awake () {
		I = this;
		LEVELS = new SuperArrayInt (5, 0, "mcsdfnv");

	}

	void Start()
	{
		AItem[]A = view.GetComponentsInChildren<AItem> ();
		// Content height is the child count times the cell height; for example, 3 children with
		// 100-unit cells give 300.
		view_recttranform.sizeDelta = new Vector2 (view_recttranform.sizeDelta.x, A.Length * view_gridlayout.cellSize.y);
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void AddItem(int i)
	{
		GameObject obj = Instantiate (prefap) as GameObject;
		obj.transform.SetParent (view);
		// SetParent keeps the world transform, so the scale is reset to one under the new parent.
		obj.transform.localScale = Vector3.one;
		obj.SetActive (true);
		AItem A = obj.GetComponent<AItem> ();
		A.Init (i);
		ITEMS.Add (A);
	}

	public static void UpdateSavedData()
	{
		get_boxes_time ();
		get_offline_hours ();
		get_box_chance ();

	}

	public void OnClickShowEndShow()
	{
		HTAdMob.TryToShow_AdmobInter (5f);
		// is_show starts false, so the first click moves the panel to the origin and the next
		// click moves it back up.
		is_show = !is_show;
		if (is_show) {
			iTween.MoveTo (gameObject, iTween.Hash("position",Vector3.zero,"time",0.3f,"islocal",true));
		} else {
			iTween.MoveTo (gameObject, iTween.Hash("position",pos_end_show,"time",0.3f,"islocal",true));
		}
	}

	public void OnClickFreeGem()
	{
		TW.I.AddFreeGem ();
	}

	public static float get_boxes_time()
	{
		if (LEVELS == null)
			LEVELS = new SuperArrayInt (5, 0, "mcsdfnv");
		// The table value at upgrade 0's level is saved as the box delivery seconds.
		PlayerInfo.BOX_COME_SECONDS.SetAndSave(st_shopitemTable.getst_shopitemByID (0).value [LEVELS.Get (0)]);
		return st_shopitemTable.getst_shopitemByID (0).value[LEVELS.Get (0)];
	}

	public static float get_offline_hours()
	{
		if (LEVELS == null)
			LEVELS = new SuperArrayInt (5, 0, "mcsdfnv");
		float t = st_shopitemTable.getst_shopitemByID (1).value[LEVELS.Get (1)];
		// The cast applies to t before the multiply, so 1.5 hours saves 3600 seconds, not 5400.
		PlayerInfo.HARVEST_SECONDS.SetAndSave ((int)t * 3600);
		return t;
	}

	public static int get_box_chance()
	{
		if (LEVELS == null)
			LEVELS = new SuperArrayInt (5, 0, "mcsdfnv");

		int c = st_shopitemTable.getst_shopitemByID (2).value [LEVELS.Get (2)];
		PlayerInfo.BOX_CHANCE.SetAndSave (c);
		return c;
	}
}
