using UnityEngine;

/// <summary>
/// Shows the cash balance; setting it saves straight to player data.
/// </summary>
public class CashView : MonoBehaviour {
	
	public static CashView instance;
	
	public tk2dTextMesh mText;
	
	public int cash {
		get {
			// Read from player data each time, since other code changes the cash directly.
			return PlayerData.defaultData.cash;
		}
		set {
			mText.text = value+string.Empty;
			mText.Commit();
			PlayerData.defaultData.cash = value;
			PlayerData.defaultData.Save();
		}
	}
	
	public CashView(){
		CashView.instance = this;
	}
	
	private void Awake(){
		mText.text = cash+string.Empty;
		mText.Commit();
	}
	
	private void OnDestroy(){
		CashView.instance = null;
	}
}
