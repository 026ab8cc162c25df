/*
 * Snap-scrolling strip of upgrade buttons that feeds the preview bar and performs upgrades. Start
 * clones the template for each attribute, research and protagonist character. It keeps mUpgrades
 * in step with the scroll items, so column i's button is cached in slot i on first use. Snapping
 * refreshes the preview after a short delay, and OnPressUpgrade upgrades the focused column unless
 * it is at MAX.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpgradesScrollView : ScrollSnap {
	private Vector3 mReferencePos;
	public PreviewBar mBar;
	public GameObject mButtonTemplate;
	private float mContentWidth; 
	
	
	private List<Button_Upgrade> mUpgrades =
		new List<Button_Upgrade>(10);
	
	protected override void Awake()
	{
		base.Awake ();
		
		mReferencePos = mButtonTemplate.transform.position;
		mContentWidth = contentLength;
	}
	
	void Start() {
		InitializeButtons();
	}
	
	private void InitializeButtons()
	{
		// The template itself becomes column 0, and clones are placed at its original position.
		AddItem(mButtonTemplate.transform);
		
		CreateButton().AddComponent<Button_AttackRange>();
		CreateButton().AddComponent<Button_AttackSpeedUpgrade>();
		CreateButton().AddComponent<Button_DefenseUprade>();
		CreateButton().AddComponent<Button_MoneyGenerationUpgrade>();
		CreateButton().AddComponent<Button_CapacityUpgrade>();
		CreateButton().AddComponent<Button_PrductionSpeedUpgrade>();
		CreateButton().AddComponent<Button_AccountingUpgrade>();
		CreateButton().AddComponent<Button_ResearchStudy>();
		CreateButton().AddComponent<Button_ResearchEnergy>();
		// Then one column per character of the player's set.
		foreach(CharacterSetData set in GameDatabase.active.charactersSets) {
			if(set.id == Constant.protagonistType) {
				foreach(CharacterData data in set.characters)
					CreateButton().AddComponent<Button_CharacterUpgrade>().data = data;
			}
		}
		// The template gets this component only after all clones are made, so none of them copy
		// Button_AttackUpgrade.
		Button_AttackUpgrade firstButton = mButtonTemplate.AddComponent<Button_AttackUpgrade>();
		
		SetupRegion();
		
		focusColumn = 0;
		
		mUpgrades[0] = ((Component) itemsObjec[0]).GetComponent<Button_Upgrade>();
		mBar.SetContent(firstButton);
	}
	
	GameObject CreateButton()
	{
		GameObject obj = (GameObject) Instantiate(mButtonTemplate, mReferencePos, Quaternion.identity);
		
		AddItem(obj.transform);
		
		return obj;
	}
	
	public override void AddItem (Transform pTransform)
	{
		base.AddItem (pTransform);
		
		// One empty slot per added item keeps mUpgrades indexed like the scroll items.
		mUpgrades.Add(null);
	}
	
	protected override void OnSnapValue(int pNewValue)
	{
		// Negative snap values are ignored, and a new snap cancels a pending delayed refresh.
		if(pNewValue >= 0) {
			StopAllCoroutines();
			StartCoroutine(_OnSnapValue(pNewValue));
		}
	}
	
	private IEnumerator _OnSnapValue(int pNewValue)
	{
		// About 20 frames, roughly 0.33 s at 60 fps.
		yield return new WaitForSeconds(20 * Time.smoothDeltaTime);
		
		if(mUpgrades[pNewValue] == null) {
			mUpgrades[pNewValue] = ((Component) itemsObjec[pNewValue]).GetComponent<Button_Upgrade>();
		}
		mBar.SetContent(mUpgrades[pNewValue]);
	}
	
	
	private Button_Upgrade mTmpUpgrade;
	
	public void OnPressUpgrade() {
		// The focused column's slot is filled here when its delayed snap has not come yet.
		if(mUpgrades[focusColumn] == null) {
			mUpgrades[focusColumn] = ((Component) itemsObjec[focusColumn]).GetComponent<Button_Upgrade>();
		}
		mTmpUpgrade = mUpgrades[focusColumn];
		
		if(mTmpUpgrade.IsUpgradable()) {
			SoundManager.PlaySFX("upgrade", 0);
			mTmpUpgrade.OnUpgrade();
		}
	}
}
