/*
 * Submits platform achievements through PluginScript.Instance, each with the value 100, from
 * stored progress counters. refresh replays every achievement the saved state already earns: the
 * day count, the perfect-day and on-edge-order counters kept in SecurePrefs, and one unlock per
 * item whose DAY_ITEMS day has been reached. The increment methods bump a stored counter and then
 * run the same threshold checks, so tiers already reached are submitted again on each call. Every
 * method returns at once when PluginScript.Instance is null.
 */
using UnityEngine; 


public static class AchievementsManager
{
	public static void  refresh (){
		int lastDay = PrefManager.progressDay;
		endOftheDay(lastDay);
		int lastPerfectDay = SecurePrefs.GetInt("PerfectDay", 0);
		perfectDay(lastPerfectDay);
		int lastOnEdgeOrder = SecurePrefs.GetInt("OnEdgeOrder", 0);
		onEdgeOrder(lastOnEdgeOrder);
		
		// DAY_ITEMS is ascending, so the loop can stop at the first day past lastDay; with lastDay
		// 12 the days 2, 6 and 12 pass, and MENTHE, POT and BANANE submit achievements 12, 13 and
		// 14.
		for(int i=0;i<GameManager.DAY_ITEMS.Length;i++){
			if(GameManager.DAY_ITEMS[i] > lastDay) break;
			unlockItem(GameManager.ITEMS_ADD[i]);
		}
	}

	/// <summary>
	/// Tiers are cumulative, not exclusive: day 60 submits achievements 3, 4 and 5.
	/// </summary>
	public static void  endOftheDay(int day){
		if (PluginScript.Instance == null) return;
		if (day >= 1)    PluginScript.Instance.submitAchievement(3, 100);
		if (day >= 10)   PluginScript.Instance.submitAchievement(4, 100);
		if (day >= 50)   PluginScript.Instance.submitAchievement(5, 100);
		if (day >= 100)  PluginScript.Instance.submitAchievement(6, 100);
		if (day >= 500)  PluginScript.Instance.submitAchievement(7, 100);
	}

	//PERFECT ICECREAM

	public static void  anotherPerfectDay (){
		// The null check comes before the increment, so without the plugin the stored count does
		// not grow.
		if (PluginScript.Instance == null) return;
		int pDay = SecurePrefs.GetInt("PerfectDay", 0);
		pDay++;
		SecurePrefs.SetInt("PerfectDay", pDay);
		
		perfectDay(pDay);
	}

	private static void  perfectDay (int pDay){
		if (PluginScript.Instance == null) return;
		if (pDay >=  1) PluginScript.Instance.submitAchievement( 8, 100);
		if (pDay >=  10) PluginScript.Instance.submitAchievement( 9, 100);
	}

	//ON EDGE ORDER


	public static void  addOnEdgeOrder (){
		if (PluginScript.Instance == null) return;
		int edgeOrder = SecurePrefs.GetInt("OnEdgeOrder", 0);
		edgeOrder++;
		SecurePrefs.SetInt("OnEdgeOrder", edgeOrder);
		
		onEdgeOrder(edgeOrder);
	}
	private static void  onEdgeOrder (int edgeOrder){
		if (PluginScript.Instance == null) return;
		if (edgeOrder >=  1) PluginScript.Instance.submitAchievement( 10, 100);
		if (edgeOrder >=  10) PluginScript.Instance.submitAchievement( 11, 100);
	}

	//UNLOCK ITEM


	public static void  unlockItem (int item){
		if (PluginScript.Instance == null) return;
		switch(item){
		case Item.MENTHE:	PluginScript.Instance.submitAchievement( 12, 100);	break;
		case Item.POT:	PluginScript.Instance.submitAchievement( 13, 100);	break;
		case Item.BANANE:	PluginScript.Instance.submitAchievement( 14, 100);	break;
		case Item.COULIS_CHOCOLAT:	PluginScript.Instance.submitAchievement( 15, 100);	break;
		case Item.BLUE_MOON:	PluginScript.Instance.submitAchievement( 16, 100);	break;
		case Item.COOKIE:	PluginScript.Instance.submitAchievement( 17, 100);	break;
		case Item.CORNET_GAUFFRE:	PluginScript.Instance.submitAchievement( 18, 100);	break;
		case Item.FRAMBOISE:	PluginScript.Instance.submitAchievement( 19, 100);	break;
		case Item.MYRTILLE:	PluginScript.Instance.submitAchievement( 20, 100);	break;
		case Item.CUP:	PluginScript.Instance.submitAchievement( 21, 100);	break;
		case Item.CAFE:	PluginScript.Instance.submitAchievement( 22, 100);	break;
		case Item.CIGARETTE:	PluginScript.Instance.submitAchievement( 23, 100);	break;
		}
	}

	//ICE BALLS

	public static void  iceBalls (int balls){
		if (PluginScript.Instance == null) return;
		if (balls == 4)    PluginScript.Instance.submitAchievement( 24, 100);
		if (balls == 8)    PluginScript.Instance.submitAchievement( 25, 100);
		if (balls == 12)   PluginScript.Instance.submitAchievement( 26, 100);
		if (balls == 16)   PluginScript.Instance.submitAchievement( 27, 100);
	}
}
