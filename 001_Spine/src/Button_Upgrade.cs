/*
 * Base upgrade button that owns the title, level, cost and background children of its object and
 * redraws each one when its property is set. UpdateStatus turns a zero-based level and a level
 * count into either an "Lv n" label with a cost or the MAX state. OnUpgrade reports the purchase
 * through AnalyticsHelper and deducts the shown cost from the coin view. Awake must run before any
 * label property is used, because those lookups go through the cached transform.
 */
using UnityEngine;

public class Button_Upgrade : MonoBehaviour {
	public string mName;
	public string mDescription = string.Empty;
	private tk2dTextMesh mTitle;
	private tk2dTextMesh mLevelLabel;
	private tk2dTextMesh mExpLabel;
	private string m2ndLayer = string.Empty;
	private tk2dBaseSprite mBG;
	private bool mIsMax;
	
	public string description {
		get {
			return mDescription;
		}
	}
	
	public bool isMax {
		get {
			return mIsMax;
		}
		set {
			mIsMax = value;
			
			// Reaching max hides the cost and gives the research layer, or else the background,
			// its _max sprite. Setting the value back to false changes nothing on screen.
			if(value) {
				exp = 0;
				levelStatus = "MAX";
				
				if(value) {
					if(secondLayer.Length > 0) 
						secondLayer = secondLayer + "_max";
					else
						bgName = bgName + "_max";
				}
			}
		}
	}
	
	private Transform mTransform;
	
	private string mBGName;
	public string bgName {
		get {
			// The first read takes the name of the sprite already on the img child.
			if(mBGName == null)
				mBGName = 
					mTransform.FindChild("img").GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
			
			return mBGName;
		}
		set {
			mBGName = value;
			
			if(mBG == null)
				mBG = transform.FindChild("img").GetComponent<tk2dBaseSprite>();
			
			mBG.SetSprite(mBGName);
		}
	}
	private int mExp = 0;
	public int exp {
		get {
			return mExp;
		}
		set {
			mExp = value;
			if(mExpLabel == null)
				mExpLabel = mTransform.FindChild("Exp").GetComponent<tk2dTextMesh>();
			
			// A cost of zero or less hides the cost label.
			if(mExp > 0) {
				mExpLabel.text = value + string.Empty;
				mExpLabel.Commit();
				mExpLabel.gameObject.SetActive(true);
			}
			else
				mExpLabel.gameObject.SetActive(false);
		}
	}
	public string title {
		get {
			return mTitle.text;
		}
		set {
			if(mTitle == null)
				mTitle = mTransform.FindChild("Title").GetComponent<tk2dTextMesh>();
			
			mTitle.text = value;
			mTitle.Commit();
		}
	}
	public string levelStatus {
		get {
			return mLevelLabel.text;
		}
		set {
			if(mLevelLabel == null)
				mLevelLabel = mTransform.FindChild("Level").GetComponent<tk2dTextMesh>();
			
			mLevelLabel.text = value;
			mLevelLabel.Commit();
		}
	}
	
	GameObject m2ndLayerObject = null;
	public string secondLayer {
		get {
			return m2ndLayer;
		}
		set {
			m2ndLayer = value;
			
			// The layer is a copy of the img child, made on first use and reused afterwards.
			// ChangeAmbience repaints the background beneath it.
			if(m2ndLayerObject == null)
			{
		    	m2ndLayerObject = Instantiate(transform.FindChild("img").gameObject) as GameObject;
				m2ndLayerObject.name = "2ndLayer";
				m2ndLayerObject.transform.parent = transform;
				m2ndLayerObject.transform.localPosition = new Vector3(0.00108397f,0.03f,-0.015f);
			}
			
			ChangeAmbience();
			
			m2ndLayerObject.GetComponent<tk2dSprite>().SetSprite(value);
		}
	}
	
	//# BEGIN MONO #
	protected virtual void Awake()
	{
		mTransform = transform;
	}
	
	public void UpdateStatus(int pLevel, int pMaxLevel, int pRequiredCoins, string pTitle = "", string pDescription = "")
	{
		// pLevel is zero-based and is shown as pLevel+1. With 5 levels, level 3 shows Lv 4 and
		// level 4 shows MAX.
		pLevel ++;
		
		if(pLevel < pMaxLevel) {
			levelStatus = "Lv " + pLevel;
			exp = pRequiredCoins;
			isMax = false;
		}
		else {
			isMax = true;
		}
		
		// An empty title or description keeps the current one, which is how OnUpgrade callers
		// refresh only the level.
		if(pTitle.Length > 0) {
			title = pTitle;
		}
		
		if(pDescription.Length > 0) {
			mDescription = pDescription;
		}
	}
	
	public void UpdateStatus(int pLevel, int pMaxLevel, int pRequiredCoins, 
								string pTitle, string pDescription, string pBG)
	{
		if(pBG.Length > 0) {
			bgName = pBG;
		}
	
		UpdateStatus(pLevel, pMaxLevel, pRequiredCoins, pTitle, pDescription);
	}
	
	public void ChangeAmbience() {
		if(isMax)
			bgName = "yellow";
		else
			bgName = "green";
	}
	
	public bool IsUpgradable() {
		return mIsMax == false;
	}
	
	public virtual void OnUpgrade() {
		AnalyticsHelper.Upgrade(mName, AnalyticsHelper.eType.Coin, exp, PlayerData.defaultData.lastUnlockedStage);
		
		if(exp > 0)
			CoinsView.instance.coins -= exp;
	}
}
