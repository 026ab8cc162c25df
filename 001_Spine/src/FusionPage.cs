/*
 * Runs the fusion screen, where the player puts one character on a base holder and others into
 * material slots, then spends experience to fuse them. BeginFuse checks the cost and deducts it.
 * The _BeginFuse coroutine then animates the materials, calls FusionLotto.Fuse, destroys the
 * materials and shows the result on the base holder. The get button calls Ok, whose coroutine
 * rebuilds and saves the character inventory from the result plus the list view's items. The
 * DailyTip close button is disabled from the start of a fusion until _Ok finishes, and a one-time
 * tutorial runs on activation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FusionPage : Page {
	
	public GameObject mGetButton;					//The main button display reseult
	
	public FusionCharacterView mBaseItemHolder;		//Main container for the base Character
	public ItemHolder mMaterialHolder;				//Container for the materials, put in here to fuse a veges
	public CharacterListView mCharacterListView;	//Represents Veges in Inventory
	public tkButton mBeginFusion;					//Button that initiates fusion
	
	private CharacterItemData resultFusion;			//Holds new fused Vege
	
	/// <summary>
	/// Scratch list for the rebuilt inventory; it is filled and then cleared within each _Ok run.
	/// </summary>
	private List<CharacterItemData> mNewItems = new List<CharacterItemData>();
	
	//Tutorial Display
	private DailyTip mTip;
	
	#region Static Methods
	/// <summary>
	/// One page object is kept, so later Show calls reactivate it instead of loading the prefab
	/// again.
	/// </summary>
	private static FusionPage mCurrent;
	
	public static void Show(){
		DialogBox.mLastActivePage = null;
		if(mCurrent==null){
			// Loads the HD prefab variant when GameUtility.isHD() returns true.
			mCurrent = (Instantiate(Resources.Load("Utilities/Prefabs/Fusion"+(GameUtility.isHD()?"HD":string.Empty), typeof(GameObject))) as GameObject).GetComponent<FusionPage>();
		}else {
			Page.SetCurrentPage(mCurrent);
		}
	}
	#endregion

	protected override void Awake ()
	{
		base.Awake ();
		mGetButton.GetComponent<tkButton>().onClick = delegate(tkButton obj) {
			Ok();
		};
		
		// Once the last material is taken out, the result preview on the base holder is hidden.
		mMaterialHolder.onRemoveItem += delegate(MaterialSlot obj) {
		    if(mMaterialHolder.count<=0){
				mBaseItemHolder.isResultVisible = false;
			}
		};
	}
	
	public void BeginFuse(){
		// The cost is paid from experience, which CoinsView displays and saves. For example,
		// experience 300 with cost 250 passes and leaves 50, while cost 350 opens the dialog
		// instead.
		if(PlayerData.defaultData.experience - mBaseItemHolder.cost>= 0){
			CoinsView.instance.coins -= mBaseItemHolder.cost;
			StartCoroutine(_BeginFuse());
		}else {
			// Page input is switched while the dialog shows and is set back to De_Activate when it
			// closes. Ok opens the store; any other answer reopens this page.
			process = eProcessType.Disable_Enable;
			DialogBox.Show("FUSION","Not enough XP, try buying on market to proceed!", delegate(DialogBox.eState obj) {
				process = eProcessType.De_Activate;
				if(obj == DialogBox.eState.Ok){
					Store.Show();
				}else {
					Show();
				}
			}, DialogBox.eButtonType.Cancel_Ok, null);
		}
	}
	
	private void Tutorial(){
		// The key is set only in the last step of the chain, so the tutorial starts again on each
		// activation until that step is reached.
		if(PlayerPrefs.GetInt("fusion_tuto", 0) == 0){
			mTip.mCloseButton.collider.enabled = false;
			
			//Add Temporary Vege
			CharacterItemData[] characters = PlayerData.defaultData.characterInventory;
			// Appends one extra Radish so the player has a character to drag during the tutorial.
			System.Array.Resize(ref characters, characters.Length + 1);
			characters[characters.Length - 1] = new CharacterItemData("Radish", 0, 0f);
			PlayerData.defaultData.characterInventory = characters;
			
			mCharacterListView.enableScroll = false;
			// Each step's close callback shows the next step: introduction, base holder, material
			// slots, then the begin-fusion button.
			TutorialDialog dialog = TutorialDialog.Show(null, "Create stronger Veges here in Vege Fusion", "Vege Fusion", delegate(eStatus pStatus) {
				mCharacterListView.enableScroll = false;
				dialog = HolderTutorial.Show(Vector3.zero, mBaseItemHolder, 
					new Vector3(-0.149f, -0.6f, 0f),
					new Vector3(-0.32f, 0.4f, 0f),
					"To start fusion, drag the Vege warrior from the list to the base!",
					"Fusion Time",
					delegate(eStatus status) {
						dialog = HolderTutorial.Show(new Vector3(0f, 0.3f, 0f), mMaterialHolder, 
							new Vector3(-0.149f, -0.4f, 0f),
							new Vector3(-0.62f, -0f, 0f),
							"Fusion needs materials, set one or more Veges on the slots!",
							"Adding Materials",
							delegate(eStatus status2) {
								dialog = TutorialDialog.Show(mBeginFusion, "The immediate result can be viewed on the right side pot.\nPress the button to begin!", 
												"Begin Fusion", null,"TutorialDialog", true);
								dialog.alignment = TutorialDialog.eAvatarAlign.Left;
								dialog.transform.position -= new Vector3(0,0.6f,0);
								dialog.AddSpotlight(new Vector3(0.59f,-0.112f,0), new Vector3(-0.35f,0,0));
								PlayerPrefs.SetInt("fusion_tuto", 1);
							}, Constant.tutorialDelay);
					}, Constant.tutorialDelay);
				dialog.alignment = TutorialDialog.eAvatarAlign.Right;
			},"TutorialDialogOk", true, 0f, Constant.tutorialDelay);
		}
	}
	
	#region Fusion
	private IEnumerator _BeginFuse(){
		animation.Play("Fusion_Animate");
		//Disable close button
		mTip.mCloseButton.collider.enabled = false;
		
		//Disable scrolling
		mCharacterListView.enableScroll = false;
		mCharacterListView.acceleration = Vector3.zero;
		
		// Resets the result preview to empty data before the new result exists.
		mBaseItemHolder.mFusionResult.characterData = new CharacterItemData(string.Empty,0,0f);
		
		//Move materials towards pot
		MaterialSlot[] slots = mMaterialHolder.mMaterials;
		foreach(MaterialSlot slot in slots){
			FusionItem item = slot.item;
			if(item != null){
				item.transform.parent = null;
				Vector3 pos = item.transform.position;
				// The first pass lifts each material one unit over 0.8 s. The second pass drops it
				// back and moves it to x = 0, over the pot.
				pos.y ++;
				item.AnimateMove(pos, null, 0.8f);
				item.gameObject.SetActive(true);
			}
		}
		
		yield return new WaitForSeconds(0.8f);
		
		//Move the materials back to original position
		foreach(MaterialSlot slot in slots){
			FusionItem item = slot.item;
			if(item != null){
				Vector3 pos = item.transform.position;
				pos.y --;
				pos.x = 0.0f;
				item.AnimateMove(pos, null, 0.8f);
			}
		}
		
		//fuse here
		yield return new WaitForSeconds(0.8f);
		// Fusion happens only after both 0.8 s moves, so the material objects still exist while
		// they animate. They are destroyed right after their data is read.
		resultFusion = FusionLotto.Fuse(mBaseItemHolder.characterData, mMaterialHolder.GetRawMaterials());
		
		//Destroy all material objects
		mMaterialHolder.DestroyAllMaterial();		
		mBaseItemHolder.characterData = resultFusion;
		
		//Play pop animation
		animation.Play("Fusion_Pop");
		SoundManager.PlaySFX("pop",0.1f);
		
		yield return new WaitForSeconds(animation["Fusion_Pop"].length);

		//Display OK buttons	
		mGetButton.SetActive(true);
		// Scrolling comes back here, but the close button stays disabled until _Ok runs.
		mCharacterListView.enableScroll = true;

		
		AnalyticsHelper.Fusion(resultFusion.characterType);
	}
	#endregion
	
	public void Ok(){
		StartCoroutine(_Ok());
	}
	
	private IEnumerator _Ok(){
		mBaseItemHolder.mCharacter.gameObject.SetActive(false);
		mGetButton.SetActive(false);
		animation.Play("Fusion_AnimateEnd");
		yield return new WaitForSeconds(animation["Fusion_AnimateEnd"].length + 0.1f);
		
		
		//Handle Character Items
		mNewItems.Add(resultFusion);
		foreach(Transform obj in mCharacterListView.itemsObjec){
			mNewItems.Add(obj.GetComponent<FusionItem>().data);
		}
		mBaseItemHolder.OnFuse();
		mCharacterListView.IsFusionAvailable();
		mCharacterListView.AddCharacter(resultFusion);
		PlayerData.defaultData.characterInventory = mNewItems.ToArray();
		PlayerData.defaultData.Save();
		// Cleared so the next fusion starts from an empty list.
		mNewItems.Clear();
		mCharacterListView.SetupRegion();
		mTip.mCloseButton.collider.enabled = true;
	}
	
	#region Overriden Method
	public override void OnActivate ()
	{
		base.OnActivate ();
		
		PrimaryStat.Hide();
		mTip = DailyTip.Show(delegate() {
			EquipPage.Show();
		});
		// Runs after DailyTip.Show, because the tutorial disables the close button of the mTip
		// that call returns.
		Tutorial();
	}
	
	public override void OnDeactivate ()
	{
		base.OnDeactivate ();
		// Restores the stat panel hidden in OnActivate.
		PrimaryStat.Show();
	}
	#endregion
}
