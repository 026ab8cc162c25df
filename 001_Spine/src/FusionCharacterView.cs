/*
 * Base-character slot for fusion. Holding a FusionItem hides the card and shows its character
 * here. OnCharacterDragged previews the fused result, its cost and whether it upgrades or evolves.
 * IsItemInside tests a dropped card against this view's collider bounds, captured in Awake.
 */
using UnityEngine;

public class FusionCharacterView : CharacterView2 
{
	public ItemHolder mItemHolder;
	public tk2dTextMesh mType;
	public tk2dTextMesh mCost;
	public BaseCharacterView mFusionResult;
	
	private Bounds mBound;
	private FusionItem mItem;
	private int mCostValue;
	private bool mIsResVisible = true;
	
	
	public int cost {
		get {
			return mCostValue;
		}
	}

	public FusionItem item {
		get {
			return mItem;
		}
		set {
			// The previous card was hidden while held, so it is shown again; an empty
			// CharacterItemData clears the view and hides the result.
			if(mItem!=null)
			{
				mItem.gameObject.SetActive(true);
			}
			mItem = value;
			
			if(value!=null)
			{
				this.mCharacter.transform.localScale = Vector3.one;
				this.characterData = mItem.data;
				mItem.gameObject.SetActive(false);
				this.isResultVisible = true;
			}
			else
			{
				this.characterData = new CharacterItemData(string.Empty,0,0);
				this.isResultVisible = false;
			}
		}
	}

	public bool isResultVisible {
		get {
			return mIsResVisible;
		}
		set {
			mCost.gameObject.SetActive(value);
			mEXP.gameObject.SetActive(value);
			mType.gameObject.SetActive(value);

			if(!value)
			{
				mFusionResult.characterData = new CharacterItemData(string.Empty,0,0);
			}
			mIsResVisible = value;
		}
	}
	
	private void OnEnable()
	{
		this.isResultVisible = false;
	}
	
	private void OnDisable()
	{
		if(mItem!=null)
		{
			Destroy(mItem.gameObject);
		}
		this.item = null;
	}
	
	public void OnFuse()  
	{
		isResultVisible = false;
		Destroy(mItem.gameObject);
		this.item = null;
	}
	
	public void OnCharacterDragged(bool pIsFusionAvailable)
	{
		if(pIsFusionAvailable)
		{
			CharacterItemData newCharacter = FusionLotto.Fuse(this.characterData, mItemHolder.GetRawMaterials());
			mFusionResult.characterData = newCharacter;
			isResultVisible = true;
			
			// Cost grows with the result level: a result at level 2 costs 3 x fusionCostLvl1.
			mCostValue = (newCharacter.level+1)*Constant.fusionCostLvl1;
			mCost.text = mCostValue+string.Empty;
			mCost.Commit();
			// Results under 3 stars read Upgrade; 3 or more read Evolve.
			if(newCharacter.GetStars()<3)
			{
				mType.text = "Upgrade";
			}
			else
			{
				mType.text = "Evolve";
			}
			mType.Commit();
		}
		else
		{
			isResultVisible = false;
		}
	}
	
	private void Awake()
	{
		mBound = collider.bounds;
	}
	
	public bool IsItemInside(Renderer pRenderer)
	{
		Bounds boundRes = pRenderer.bounds;
		
		// z is copied from the slot, so only x/y overlap counts.
		Vector3 center = boundRes.center;
		center.z = mBound.center.z;
		boundRes.center = center;
		
		return mBound.Intersects(boundRes);
	}
}
