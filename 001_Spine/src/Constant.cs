/*
 * Game-wide settings held as public consts and statics: service keys, resource and team names,
 * colors, tower layout, spacing, combat, reward and cost values, and currency names. The static
 * fields are initialized in declaration order the first time Constant is used, so a field computed
 * from others gets the values that the fields above it hold at that moment.
 */
using UnityEngine;

public class Constant
{
	#region Project Specs
	public const string GA_GAMEKEY 		= "YOUR_GA_GAME_KEY";
	public const string GA_SECRETKEY 	= "YOUR_GA_SECRET_KEY";
	public static string projectName 	= "Vege_wars";
	public const string cboostAPPID 	= "YOUR_CHARTBOOST_APP_ID";
	public const string cboostSig 		= "YOUR_CHARTBOOST_APP_SIGNATURE";
	public const string flurryKey 		= "YOUR_FLURRY_API_KEY";
	
	public static bool isBuildingGame = false;
	
	public static string persistentLocation = Application.persistentDataPath;
	/// <summary>
	/// updatesLocation copies the string once, so reassigning persistentLocation later leaves
	/// updatesLocation unchanged.
	/// </summary>
	public static string updatesLocation = persistentLocation;
	public static string resourceBuildingType = "Aquarium";
	public static float resourceBuildingDistance = 1.3f;
	public static string protagonistType = "Fruit&Veges";
	public static string enemyType = "Animals";
	public static string mainOpponentTower = "MainTower";
	public static string protagonistTower = "VegeCastle";
	public static Color protagonistColor = Color.white;
	public static Color enemyColor = Color.red;
	
	public static float towerBorderLeft = 1.0f;
	/// <summary>
	/// Computed once, at type initialization: with isBuildingGame false it is 1.0 + 0 = 1.0, and
	/// setting isBuildingGame later does not change it; had it been true then, the value would be
	/// 1.0 + 1.3 = 2.3.
	/// </summary>
	public static float towerBorderRight = 1.0f + (isBuildingGame? resourceBuildingDistance : 0);
	public static Vector3 towerRefPos = new Vector3(1.0f, 1.1f, 0);
	
	public static float zSpacing = 0.02f;
	public static float ySpacing = 0.07f;
	public static float nearnessValue = 1.0f;
	public static int maxFusionMaterial = 5;
	public static int highScoreLimit = 10;
	
	public static float singleExplosionRange_Cannon 	= 0.5f;
	public static float singleExplosionDamage_Cannon 	= 400;
	
	//Rewards
	public const float	tutorialDelay = 0.3f;
	public static int retry_CashAmount 	= 30;
	/// <summary>
	/// Const values are copied into the code that uses them at compile time, unlike the static
	/// fields around them.
	/// </summary>
	public const int initialWalletLevel = 3;
	
	public static string cashName 	= "fertilizer";
	public static string coinsName 	= "XP";
	
	public static int fusionCostLvl1	= 50;
	public static float fusionExpLvl1	= 1;

	//In App Billing
	public static string androidLicenseKey = "YOUR_ANDROID_LICENSE_PUBLIC_KEY";

	//Blending of Actors
	public const string fbConnect = "fbConnect";
	public const string fusion = "fusion";
	
	//Social Features
	public static string twitterConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
	public static string twitterSecretKey 	= "YOUR_TWITTER_CONSUMER_SECRET";
	
	public static string gboostIPhoneKey 	= "YOUR_GBOOST_IPHONE_KEY";
	public static string gboostAndroidKey 	= "YOUR_GBOOST_ANDROID_KEY";
	
	#endregion
}
