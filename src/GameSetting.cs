/*
 * Holds game-wide tuning values, ad unit identifiers, power-up prices and unlock scores, and
 * builds the store catalogues. Each catalogue method combines parallel arrays into a list of
 * string-keyed dictionaries, one per item. Callers read fields by key and must cast the boxed
 * values.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameSetting {

	//banner and interstitial ad unitId for android and ios
	public static string ANDROID_BANNER_ADUNITID = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
	public static string ANDROID_INTERSTITIAL_ADUNITID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
	
	public static string IOS_BANNER_ADUNITID = "YOUR_IOS_BANNER_AD_UNIT_ID";
	public static string IOS_INTERSTITIAL_ADUNITID = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";

	//level 1 : 0.02 , level 2: 0.03 , level 3: 0.04 , level 4 :0.05, level 5 :0.06

	public const float SPEED_LEVEL_1 = 0.02f;
	public const float SPEED_LEVEL_2 = 0.03f;
	public const float SPEED_LEVEL_3 = 0.04f;
	public const float SPEED_LEVEL_4 = 0.05f;
	public const float SPEED_LEVEL_5 = 0.06f;

	public static int SHOW_INTERSTITIAL_ADS_GAME_GAP = 1;
	public static int MAX_POWER_COUNT_IN_ONE_GAME = 2;

	public static float MIN_SPEED = 0.02f;
	/// <summary>
	/// This amount is added per scoring step in CameraScrollContinuously and doubled while double
	/// score is active; for example, two normal steps give 7.
	/// </summary>
	public static float INCREASE_SCORE_BY_THIS_AMOUNT = 3.5f;
    public static int START_FALLING_STONE_AT_HEIGHT = 300;
	
	public static int POWER_TIME_PER_USE = 10; //10 sec
	
	public static int PRICE_10_SEC_RED_CAPE = 300;
	public static int PRICE_10_SEC_TIMER = 300;
	public static int PRICE_10_SEC_DOUBLE_SCORE = 300;
	public static int PRICE_10_SEC_DOUBLE_COIN = 300;
	
	public static int PAY_BY_COIN = 1;
	public static int PAY_BY_MONEY = 2;
	
	public static int SCORE_TO_UNLOCK_RED_CAPE = 20000;
	public static int SCORE_TO_UNLOCK_DOUBLE_COIN = 15000;

	public static int MAX_DIAMOND_COUNT_TO_REVIVE = 32;

	public static List<object> GetCoinItemList() {
		List<object> result = new List<object> ();
		// The four arrays are parallel, so index i across them describes one pack. An entry added
		// to one array must be added to all, or the loop bounded by titles.Length misreads or runs
		// out of range.
		string[] ids = {"com.melbevik.jumpingjaxk.coin.500", "com.melbevik.jumpingjaxk.coin.1000", "com.melbevik.jumpingjaxk.coin.1600", "com.melbevik.jumpingjaxk.coin.3500", "com.melbevik.jumpingjaxk.coin.10000", "com.melbevik.jumpingjaxk.coin.50000"};
		string[] titles = { "500", "1000", "1600", "3500", "10,000", "50,000"};
		int[] coins = {500, 1000, 1600, 3500, 10000, 50000};
		float[] priceInUSD = {0.99f, 1.99f, 2.99f, 5.99f, 14.99f, 49.99f};


		for (int i = 0; i < titles.Length; i ++) {
			Dictionary<string, object> item = new Dictionary<string, object>();
			item.Add("title", titles[i]);
			item.Add("value", coins[i]);
			// The price is a boxed float in US dollars, so readers must unbox it as float; a
			// direct cast to double throws.
			item.Add("price", priceInUSD[i]);
			item.Add("id", ids[i]);
				
			result.Add(item);
		}
		return result;
	}


	
	public static List<object> GetDiamondItemList() {
		List<object> result = new List<object> ();

		string[] titles = {"1", "2", "5", "10", "20", "100"};
		int[] gems = {1, 2, 5, 10, 20, 100};
		// Every diamond pack is tagged PAY_BY_COIN and stored under "type", a key that coin items
		// lack.
		int[] payTypes = {PAY_BY_COIN, PAY_BY_COIN, PAY_BY_COIN, PAY_BY_COIN, PAY_BY_COIN, PAY_BY_COIN};
		// 10 diamonds cost 4900 coins. Diamond items carry no id.
		float[] priceInCoins = {500, 990, 2450, 4900, 9500, 40000};
		
		
		for (int i = 0; i < titles.Length; i ++) {
			Dictionary<string, object> item = new Dictionary<string, object>();
			item.Add("title", titles[i]);
			item.Add("value", gems[i]);
			item.Add("type", payTypes[i]);
			// These prices are coin amounts stored as floats. The cost per diamond falls from 500
			// for one to 400 in the 100-diamond pack.
			item.Add("price", priceInCoins[i]);
			
			result.Add(item);
		}
		return result;

	}

}
