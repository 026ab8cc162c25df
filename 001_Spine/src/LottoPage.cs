/*
 * Runs the lotto page and its one-time tutorial. Show loads the page prefab once and reactivates
 * it afterwards. OnActivate sets the DailyTip close action and starts WillShowTutorial. The
 * tutorial grants coins, disables the scene's colliders until its dialog closes, and hooks
 * LottoButton.mOnGenerateLotto so the first draw announces its character and later opens the equip
 * page.
 */
using UnityEngine;
using System.Collections;

public class LottoPage : GUIPage {
	
	/// <summary>
	/// Read by LottoButton.ProcessLotto, which gives a fixed character instead of a random draw
	/// while this is true.
	/// </summary>
	public static bool mIsTutorial;
	public tkButton mSummon1Button;
	
	private DailyTip mTip;
	
	private Collider[] mButtons;
	
	#region Core Methods
	private static GameObject mCurrent = null;
	
	protected override void Awake ()
	{
		base.Awake ();
		name = "Lotto";
	}
	#endregion

	#region Static Methods
	public static void Show(){
		DialogBox.mLastActivePage = null;
		if(mCurrent == null){
			mCurrent = Instantiate(Resources.Load("Utilities/Prefabs/Lotto", typeof(GameObject))) as GameObject;
		}else {
			Page.SetCurrentPage(mCurrent.GetComponent<Page>());
		}
	}
	#endregion
	
	#region Tutorial
	private IEnumerator WillShowTutorial(){
		// Waits for the page's opening animation to finish before the tutorial starts.
		yield return new WaitForSeconds(animation.clip.length);
		if(PlayerPrefs.GetInt("lottotutorial", 0) == 0){
			mIsTutorial = true;
			//Disable close button
			mTip.mCloseButton.collider.enabled = false;
			
			//Add Coins
			CoinsView.instance.coins += 5000;
			
			//Hook OnGenerateLotto
			LottoButton.mOnGenerateLotto = delegate(CharacterItemData generated) {
				TutorialDialog dialog = TutorialDialog.Show(null, "New character "+generated.GetCharacterData().name+" will be added to your inventory!", "Vege Lotto", null, 
					"TutorialDialog");
				Destroy(dialog.gameObject, 3f);
				LottoButton.mOnGenerateLotto = null;
				mIsTutorial = false;
				Invoke("WillShowEquip", 6f);
				return generated;
			};
			
			// Buttons stay off until the dialog's close callback, which also records the tutorial
			// as done.
			ToggleButtons(false);
			TutorialDialog _dialog = TutorialDialog.Show(mSummon1Button, "Summon your Vege warrior now by pressing \"Summon 1x\"!", "Vege Lotto", delegate(eStatus pStatus) {
				PlayerPrefs.SetInt("lottotutorial", 1);
				ToggleButtons(true);
			},"TutorialDialog", true, 0f, Constant.tutorialDelay);
			_dialog.transform.position += new Vector3(0,0.3f,0);
			FocusEffect effect = _dialog.AddSpotlight(new Vector3(-0.8f, -0.38f,0));
			effect.transform.position += new Vector3(0f,0.2f,0);
			
			effect.mArrow.localPosition += new Vector3(0.5f,-0.1f,0);
			effect.mArrow.localEulerAngles = new Vector3(0,0,-90);
			
			GameUtility.UnlockFeature("equip");
		}
	}
	
	private void WillShowEquip(){
		EquipPage.Show();
	}
	#endregion
	
	private void ToggleButtons(bool pEnable){
		if(mButtons == null){
			// Colliders are gathered on the first call only, so colliders created later are not
			// toggled.
			mButtons = FindObjectsOfType(typeof(Collider)) as Collider[];
		}
		foreach(Collider collider in mButtons){
			collider.enabled = pEnable;
		}
	}
	
	#region Overriden Methods
	public override void OnActivate ()
	{
		base.OnActivate ();
		mTip = DailyTip.Show(delegate() {
			// Closing returns to the map only when a map exists and equip is still locked;
			// otherwise it opens the equip page.
			if(Map.instance == null || GameUtility.IsFeatureUnlocked("equip")){
				EquipPage.Show();
			}else {
				Page.SetCurrentPage(Map.instance);
			}
		});
		
		
		StartCoroutine(WillShowTutorial());
	}
	#endregion
}
