using UnityEngine;

/// <summary>
/// Picks a random character from the gatcha tables of the last unlocked stage.
/// </summary>
public struct LottoData {
	
	public CharacterItemData[] data;
	
	/// <summary>
	/// Chance to get a lucky draw, higher is better
	/// </summary>
	private float mLuckyness;
	
	private static GatchaCategoryData mLastGatchaStage;
	private static GatchaCategoryData mLastGatchaPremiumStage;
	
	
	/// <summary>
	/// Chance to get a lucky draw, higher is better
	/// </summary>
	public float luckyness{
		get {
			return mLuckyness;
		}
		set {
			mLuckyness = value; 
		}
	}

	public LottoData(float pLuckyness = 5) : this(){
		luckyness = pLuckyness;
	}
	
	private static int mLastUsed = -1;

	public CharacterItemData GetRandomData(){
		// Past the final stage (all cleared) the last stage's tables are used.
		int lastStage = Mathf.Min(PlayerData.defaultData.lastUnlockedStage, GameDatabase.active.stageList.Length - 1);
		// Tables are cached statically and reloaded only when the last unlocked stage changes.
		if(mLastUsed != lastStage){
			mLastUsed = lastStage;
			mLastGatchaStage = GameDatabase.active.stageList[lastStage].GetGatcha(false);
			mLastGatchaPremiumStage = GameDatabase.active.stageList[lastStage].GetGatcha(true);
		}
		// Luckiness of 5 or below uses the normal table, above 5 the premium one.
		if(mLuckyness <= 5){
			return mLastGatchaStage.Randomize();
		}else {
			return mLastGatchaPremiumStage.Randomize();
		}
		
	}
}
