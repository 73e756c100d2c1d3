/*
 * Keeps the player's score, name, flags, currencies and timers as static wrapped values, each
 * built with a default and a key string. The static constructor calls Init, which creates only the
 * fields that are still null. Init then parses the stored last-save time and stores the current
 * time when that is more than seven days old.
 */
using UnityEngine;
using System;
using System.Globalization;

public class PlayerInfo  {
	public static SuperInt SCORE_BEST;
	public static SuperString NAME;
	public static SuperInt IS_RATE;
	public static SuperInt IS_FACE;

	public static SuperFloat COIN;
	public static SuperFloat DIAMOND;
	public static SuperFloat DIAMOND_RED;
	
	

	public static  SuperString LAST_TIME_STR;
	public static DateTime TIME_LAST ;
	public static DateTime TIME_NOW ;
	
	
	public static SuperIntEncryption HARVEST_SECONDS;//7200
	public static SuperIntEncryption BOX_COME_SECONDS;
	public static SuperIntEncryption BOX_CHANCE;
	
	static PlayerInfo(){
		Init();
	}
	public static void Init(){
		if (BOX_CHANCE == null) {
			BOX_CHANCE = new SuperIntEncryption (0, "sdfdsf3iru");		
		}
		if (BOX_COME_SECONDS == null) {
			BOX_COME_SECONDS = new SuperIntEncryption (10, "ergjfn");		
		}
		if (HARVEST_SECONDS == null) {

			HARVEST_SECONDS = new SuperIntEncryption (60*60*2, "tgdfdfx");		
		}
		if (SCORE_BEST == null) {
			SCORE_BEST = new SuperInt(0,"df23");
		}	
		
		if (NAME == null) {
			NAME = new SuperString("noname","sd");
		}
		
		
		if (IS_RATE == null) {
			IS_RATE = new SuperInt(0,"dfdfsd");
		}
		if (IS_FACE == null) {
			IS_FACE = new SuperInt(0,"dfdgdvd");
		}
		

		
		if (COIN == null) {
			COIN = new SuperFloat(0,"3e");
		}

		
		if (DIAMOND == null) {
			DIAMOND = new SuperFloat(0,"a253rf");
		}
		
		if (DIAMOND_RED == null) {
			DIAMOND_RED = new SuperFloat(0,"fe2");
		}
		
		
		if (LAST_TIME_STR == null) {
			LAST_TIME_STR = new SuperString("6/6/2014 10:26:47","lfkjdf");
		}
		// TIME_NOW is set only here, so it reflects the moment Init last ran.
		TIME_NOW = System.DateTime.Now;
		
		Debug.Log (LAST_TIME_STR.STR);
		// The parse uses the invariant culture, matching the ToString() used by
		// ForceSaveCurrentTime, so a change of the device's culture still reads it.
		TIME_LAST = DateTime.Parse(LAST_TIME_STR.STR, CultureInfo.InvariantCulture);
		// Days counts whole days only: a gap of 7 days 23 hours gives 7, so the refresh needs a
		// full 8 days.
		if((TIME_NOW - TIME_LAST).Days > 7) {
			Debug.Log (123);
			ForceSaveCurrentTime();
		}
	}
	
	/// <summary>
	/// Writes the current time in the invariant culture, the same format Init parses, then calls
	/// Save on it.
	/// </summary>
	public static void ForceSaveCurrentTime(){
		LAST_TIME_STR.Set(System.DateTime.Now.ToString(CultureInfo.InvariantCulture));
		LAST_TIME_STR.Save();
	}
	

}
