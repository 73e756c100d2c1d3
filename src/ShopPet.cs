/*
 * Builds the pet shop list when the scene starts, sizes its scroll content and slides the panel in
 * and out like the upgrade shop. NUMBOUGHT is a static 30-slot integer array created in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopPet : MonoBehaviour {
	public static ShopPet I;
	public static SuperArrayInt NUMBOUGHT;
	
	
	public Object prefap;
	public Transform view;
	public RectTransform view_recttranform;
	public UnityEngine.UI.GridLayoutGroup view_gridlayout;
	
	public List<AItem> ITEMS = new List<AItem>();
	private bool is_show;
	static Vector3 pos_end_show = new Vector3(0,600,0);
	// Use this for initialization
	void Awake () {
		I = this;
		NUMBOUGHT = new SuperArrayInt (30, 0, "mcnv");
	}
	
	void Start()
	{
		// One row is added per index from zero. For example, a max level of 8 gives 3 rows, and a
		// max level of 5 or less still gives 1.
		int n=MyGameData.GetMaxLevel()-5;
		if(n<1) n=1;
		for(int i=0 ;i<n;i++)
		{
			AddItem(i);
		}
		// The height is set after all rows are added, so it matches ITEMS.Count times the cell
		// height.
		view_recttranform.sizeDelta = new Vector2 (view_recttranform.sizeDelta.x, ITEMS.Count * view_gridlayout.cellSize.y);
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	public void AddItem(int i)
	{
		GameObject obj = Instantiate (prefap) as GameObject;
		obj.transform.SetParent (view);
		obj.transform.localScale = Vector3.one;
		obj.SetActive (true);
		AItem A = obj.GetComponent<AItem> ();
		A.Init (i);
		ITEMS.Add (A);
	}
	
	public void OnClickShowEndShow()
	{
		HTAdMob.TryToShow_AdmobInter (5f);
		// Each click flips the state; the first click slides the panel to the origin.
		is_show = !is_show;
		if (is_show) {
			iTween.MoveTo (gameObject, iTween.Hash("position",Vector3.zero,"time",0.3f,"islocal",true));
		} else {
			iTween.MoveTo (gameObject, iTween.Hash("position",pos_end_show,"time",0.3f,"islocal",true));
		}
	}
	

}
