/*
 * Holds the static state of a game day: the current day, the mode, the difficulty coefficient and
 * the order goal, with per-round sent and missed counts. The coefficient comes from where the day
 * sits between item unlock days, and it then scales both the order goal and each order's time
 * limit. init sets the day and mode; initDifficulty must follow it, with ItemsManager already
 * filled, since it reads gameMode, the day and ItemsManager.length.
 */
using UnityEngine; 

using System;

public static class GameManager
{
	public const int MODE_NORMAL = 0;
	public const int MODE_TRAINING = 1;
	public const int MAX_ORDER_MISS = 3;
	public const int MIN_ORDER = 5;
	public const int MAX_ORDER = 24;
	public const float MAX_TIME_BASE = 8f;
	public const float MIN_TIME_BASE = 1f;
	public const float MAX_TIME_PER_ITEM = 4f;
	public const float MIN_TIME_PER_ITEM = 0.8f;
	public const float DAY_MAX_DIFFICULTY = 120f;
	public const int GAME_PER_ASK4RATE = 10;
	public static int gameMode = MODE_NORMAL;
	public static bool startOnce = true;
	public static bool showAdvertise = false;
	public static bool orderTimed = true;

	public static int echoppeLevel = 0;
	public static int orderSended = 0;
	public static int orderMissed = 0;
	
	private static int _currentDay = 0;
	private static float _coeff = 0;
	private static int _orderGoal = 0;
	
	private static float[] _progress;
	
	public static readonly int[] ITEMS_BASE = new int[]{ Item.CORNET_CLASSIC, Item.CHOCOLAT, Item.VANILLE, Item.CHANTILLY };
	public static readonly int[] ITEMS_ADD = new int[]{ Item.MENTHE, Item.POT, Item.BANANE, Item.COULIS_CHOCOLAT, Item.BLUE_MOON, Item.COOKIE,
		Item.CORNET_GAUFFRE, Item.FRAMBOISE, Item.MYRTILLE, Item.CUP, Item.CAFE, Item.CIGARETTE };
	
	public static readonly int[]  DAY_ITEMS = new int[]{ 2, 6, 12, 20, 29, 39, 50, 62, 75, 89, 104, 120 };
	
	
	// STATIC CONSTRUCTOR
	static GameManager() {
		// Slot k+1 holds DAY_ITEMS[k]/120, mapping each unlock day onto the 0..1 scale; after the
		// loop i is 12, so the last assignment rewrites slot 12, which already holds 120/120.
		_progress = new float[DAY_ITEMS.Length+2];
		_progress[0] = 0f;
		int i=0;
		for(; i<DAY_ITEMS.Length; i++){
			_progress[i+1] = DAY_ITEMS[i]/DAY_MAX_DIFFICULTY;
		}
		_progress[i] = 1f;
	}
	
	public static void  init (){
		setDay(PrefManager.progressDay);
		initGameMode();
		orderSended = 0;
		orderMissed = 0;
	}
	
	private static void  initGameMode (){
		int mode;
		// Day 0 plays the untimed training mode.
		if(_currentDay == 0){
			mode = MODE_TRAINING;
		}else{
			mode = MODE_NORMAL;
		}
		gameMode = mode;
		orderTimed = (gameMode == MODE_NORMAL);
	}

	public static void  initDifficulty (){
		_coeff = computeCoeff();
		computeCommandCount();
	}
	
	public static void setDay(int day){
		_currentDay = day;
	}
	
	public static void  nextDay (){
		_currentDay = PrefManager.progressDay + 1;
		PrefManager.progressDay=_currentDay;
	}
	
	/// <summary>
	/// Interpolates between the scale points of the last and next unlock, with the slope doubled.
	/// On day 8 with 6 items: itemMax 2, points 0.05 and 0.1, days 6 and 11, position 0.4, so coeff
	/// is 0.05*0.4*2+0.05 = 0.09.
	/// </summary>
	public static float computeCoeff(){
		int itemMax = ItemsManager.length - ITEMS_BASE.Length;
		if(itemMax >= 12) return 1f;
		
		float lastItemCoeff = _progress[itemMax];
		float nextItemCoeff = _progress[itemMax+1];
		float diffItemCoeff = nextItemCoeff-lastItemCoeff;
		
		int lastItemDay = 0;
		if( itemMax > 0 ) lastItemDay = DAY_ITEMS[itemMax-1];
		int nextItemDay = DAY_ITEMS[itemMax]-1;
		int diffItem = nextItemDay-lastItemDay;
		
		float posInDayItems = (_currentDay-lastItemDay)/(float)diffItem;
		
		float coeff = (diffItemCoeff*posInDayItems)*2 + lastItemCoeff;
		
		return Mathf.Clamp01(coeff);
	}
	
	public static int currentDay {
		get { return _currentDay; }
	}
	
	public static float coeff {
		get { return _coeff; }
	}
	
	public static int orderGoal {
		get { return _orderGoal; }
	}
	
	/// <summary>
	/// Days until the next unlock, or -1 once all twelve added items are present; day 8 with 6
	/// items gives 12-8 = 4.
	/// </summary>
	public static int nextItemDayLeft {
		get { 
			int itemMax = ItemsManager.length - ITEMS_BASE.Length;
			if(itemMax < 0) return 1;
			if(itemMax >= 12) return -1; 
			return DAY_ITEMS[itemMax] - _currentDay;
		}
	}
	
	public static bool hasNewItem(){
		return hasNewItem(_currentDay);
	}
	
	public static bool hasNewItem(int day){
		for(int i=0; i<DAY_ITEMS.Length; i++){
			if(DAY_ITEMS[i] == day) return true;
		}
		return false;
	}
	
	public static int dailyItem {
		get { return getDailyItem(_currentDay); }
	}
	
	/// <summary>
	/// Gives the first added item unlocked on or after the day, so day 7 gives BANANE (day 12);
	/// past day 120 it gives 0.
	/// </summary>
	public static int getDailyItem(int day){
		for(int i=0; i<DAY_ITEMS.Length; i++){
			if(DAY_ITEMS[i] >= day) return ITEMS_ADD[i];
		}
		return 0;
	}
	
	
	private static int computeCommandCount(){
		switch(gameMode){
		default:
		case MODE_NORMAL:
			float cf = Mathf.Lerp(MIN_ORDER, MAX_ORDER, _coeff);
			// Rounds randomly so the goal averages cf: with coeff 0.09, cf is 6.71 and the goal is
			// 7 about 71% of the time, otherwise 6.
			if(UnityEngine.Random.value > cf-(int)cf)	_orderGoal = Mathf.FloorToInt(cf);
			else										_orderGoal = Mathf.CeilToInt(cf);
			break;
		case MODE_TRAINING:
			_orderGoal = TutoManager.totalOrder;
			break;
		}
		return _orderGoal;
	}
	
	public static float getCommandTime(int nbItems){
		// Falls from 8 plus 4 per item at coeff 0 to 1 plus 0.8 per item at coeff 1; three items
		// give 20 and 3.4 respectively.
		float t = Mathf.Lerp(MAX_TIME_BASE, MIN_TIME_BASE, _coeff);
		t += Mathf.Lerp(MAX_TIME_PER_ITEM, MIN_TIME_PER_ITEM, _coeff)*nbItems;

		return t;
	}
	
	/// <summary>
	/// A round continues while fewer than the goal have been sent and fewer than three missed.
	/// </summary>
	public static bool sendLeft(){
		return (orderSended < _orderGoal);
	}
	public static bool missLeft(){
		return (orderMissed < MAX_ORDER_MISS);
	}
}
