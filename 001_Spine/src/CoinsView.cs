using UnityEngine;

/// <summary>
/// Shows the experience balance labelled as coins; setting it saves straight to player data.
/// </summary>
public class CoinsView : MonoBehaviour {
	
	public static CoinsView instance;
	
	public tk2dTextMesh mText;
	
	private int mCoins = -1;
	
	public int coins {
		get {
			// Below zero means not yet read; the experience value is fetched on first access.
			if(mCoins < 0){
				mCoins = PlayerData.defaultData.experience;
			}
			return mCoins;
		}
		set {
			mCoins = value;
			mText.text = value+string.Empty;
			mText.Commit();
			PlayerData.defaultData.experience = value;
			PlayerData.defaultData.Save();
		}
	}
	
	public CoinsView(){
		CoinsView.instance = this;
	}
	
	private void Awake(){
		mText.text = coins+string.Empty;
		mText.Commit();
	}
	
	private void OnDestroy(){
		CoinsView.instance = null;
	}
}
