using UnityEngine;

/// <summary>
/// Shows the experience balance labelled as coins; setting it saves straight to player data.
/// </summary>
public class CoinsView : MonoBehaviour {
	
	public static CoinsView instance;
	
	public tk2dTextMesh mText;
	
	public int coins {
		get {
			// Read from player data each time, since other code changes the experience directly.
			return PlayerData.defaultData.experience;
		}
		set {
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
