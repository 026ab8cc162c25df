/*
 * Preview panel for the focused upgrade button. SetContent copies the button's cost, title,
 * description and background, and shows either the character's avatar or the button's second layer
 * if it has one. A click on the upgrade button re-reads the same button shortly afterwards through
 * SetContentEx, so the cost and enabled state follow the new level. SetContent must therefore have
 * run once before any click.
 */
using UnityEngine;
using System.Collections;

public class PreviewBar : MonoBehaviour {
	public tk2dTextMesh mDescription;
	public tk2dTextMesh mExp;
	public tk2dTextMesh mTitle;
	public StoreUpgrade mUpgrade;
	
	private Button_Upgrade mFocusUpgrade;
	
	private tk2dBaseSprite m2ndLayer;
	
	void Awake() {
		mUpgrade.onClick += delegate(tkButton button) {
			StartCoroutine(WillUpdate());
		};
	}
	
	private IEnumerator WillUpdate()
	{
		yield return new WaitForSeconds(0.05f);
		
		SetContentEx(mFocusUpgrade);
	}
	
	private void SetContentEx(Button_Upgrade pUpgradeInfo)
	{
		if(pUpgradeInfo.exp > 0) {
			mExp.text = pUpgradeInfo.exp + string.Empty;
			mExp.Commit();
			mExp.gameObject.SetActive(true);
		}
		else
			mExp.gameObject.SetActive(false);
			
		mTitle.text = pUpgradeInfo.title;
		mTitle.Commit();
		
		// The upgrade button is disabled at MAX and whenever the player lacks the coins for the
		// shown cost.
		if(pUpgradeInfo.isMax == true || PlayerData.defaultData.HasEnoughCoins(pUpgradeInfo.exp) == false)
			mUpgrade.isEnable = false;
		else
			mUpgrade.isEnable = true;
			
		if(mBg == null)
			mBg = transform.FindChild("img").GetComponent<tk2dBaseSprite>();
		
		mBg.SetSprite(pUpgradeInfo.bgName);
	}
	
	private tk2dBaseSprite mBg;
	private GameObject mCharacterDisplay;
	
	public void SetContent(Button_Upgrade pUpgradeInfo)
	{
		mFocusUpgrade = pUpgradeInfo;
		
		SetContentEx(pUpgradeInfo);
		
		mDescription.text = pUpgradeInfo.description;
		mDescription.Commit();
		
		// Character buttons hide the research layer and other buttons hide the avatar, so at most
		// one extra picture is visible.
		if(pUpgradeInfo as Button_CharacterUpgrade != null) {
			SetupCharacter(pUpgradeInfo as Button_CharacterUpgrade);
			
			if(m2ndLayer != null) {
				m2ndLayer.gameObject.SetActive(false);
			}
		} 
		else {
			if(mCharacterDisplay != null) {
				mCharacterDisplay.SetActive(false);
			}
			if(pUpgradeInfo.secondLayer.Length > 0) {
				if(m2ndLayer != null)
				{
					m2ndLayer.gameObject.SetActive(true);
				}
				else {
					// The layer sprite is a copy of the panel's img child, created the first time
					// a button has a non-empty layer.
					m2ndLayer = (Instantiate(transform.FindChild("img").gameObject) as GameObject).GetComponent<tk2dBaseSprite>();
					m2ndLayer.transform.parent = transform;
					m2ndLayer.transform.localPosition = new Vector3(-0.5f,0.07f,0.001f);
				}
				
				m2ndLayer.SetSprite(pUpgradeInfo.secondLayer);
			} else if(m2ndLayer != null) {
				m2ndLayer.gameObject.SetActive(false);
			}	
		}
		
	}
	
	private void SetupCharacter(Button_CharacterUpgrade pUpgradeInfo) {
		
		// The avatar display is created once and reused for later characters; only its texture
		// changes.
		if(mCharacterDisplay != null) {
			mCharacterDisplay.SetActive(true);
		}
		else {
			mCharacterDisplay = (GameObject) Instantiate(Resources.Load("Utilities/Prefabs/CharacterDisplay", typeof(GameObject)));
			Transform displayTransform = mCharacterDisplay.transform;
			
			displayTransform.parent = transform;
			displayTransform.localPosition = new Vector3(-0.62f,0.07f,0.002f);
		}
		
		mCharacterDisplay.renderer.material.mainTexture = GameUtility.LoadUpdate("Characters/Avatars/" + pUpgradeInfo.data.id, typeof(Texture)) as Texture;
	}
}
