using UnityEngine;

/// <summary>
/// Shows the cash balance; setting it saves straight to player data.
/// </summary>
public class CashView : MonoBehaviour {
	
	public static CashView instance;
	
	public tk2dTextMesh mText;
	
	private int mCash = -1;
	
	public int cash {
		get {
			// Below zero means not yet read; the balance is fetched from player data on first
			// access.
			if(mCash < 0){
				mCash = PlayerData.defaultData.cash;
			}
			return mCash;
		}
		set {
			mCash = value;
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
