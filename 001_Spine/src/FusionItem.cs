/*
 * Inventory card for one character; it can also turn into a small animated figure while dragged,
 * and it can glide to a point. All cards share one static animator object, created on the first
 * view change and moved to follow whichever card is in the small view. Update runs only while the
 * component is enabled, which happens for the small view and during moves.
 */
using UnityEngine;
public class FusionItem : tkButton 
{
	public enum eViewType
	{
		Small,
		Full
	}
	internal CharacterItemData mData;
	private eViewType mView = eViewType.Full;
	public Renderer mCharDisplay;
	public tk2dSprite mBG;
	public tk2dTextMesh mTitle;
	public tk2dTextMesh mLevel;	
	public tk2dTextMesh mExp;
	public System.Action<FusionItem, MaterialSlot> onRemovedToSlot;
	private float mElapsed;
	private Vector3 mTarget;
	private Vector3 mStart;
	private Transform mTransform;
	private System.Action<FusionItem> mOnEndAnim;
	private float mTime;
	private bool mIsMoving;
	private static DictionaryCharacter mCharacter;
	private static Transform mCharacterTrans;
	
	public CharacterItemData data 
	{
		get 
		{
			return mData;
		}
		set 
		{ 
			// Data with an empty type is ignored, which leaves the card unchanged.
			if(value.characterType!=null && value.characterType.Length>0)
			{
				mData = value;
				mCharDisplay.material.mainTexture = mData.GetAvatar();
				
				CharacterData characterData = PlayerData.defaultData.GetCharacterData(value.characterType, Constant.protagonistType);
					
				mTitle.text = characterData.name ?? string.Empty;
				mTitle.Commit();
				
				mLevel.text = !mData.IsMaxLevel()? "Lv "+(mData.level+1) : "MAX";
				mLevel.Commit();
				
				int stars =mData.GetStars();
				// Only 2 and 3 stars change the background; other counts keep the current sprite.
				switch(stars)
				{
				case 2:
					mBG.SetSprite("orange");
					break;
				case 3:
					mBG.SetSprite("yellow");
					break;
				}
				
				if(mExp!=null)
				{
					mExp.text = (int)mData.exp+string.Empty;
					mExp.Commit();
				}
			}
		}
	}
	
	public eViewType view 
	{
		get 
		{
			return mView;
		}
		set 
		{
			// Unity's null check also recreates the shared animator after any card's OnDestroy has
			// removed it.
			if(mCharacter==null)
			{
				mCharacter = (Instantiate(Resources.Load("Utilities/Prefabs/CharacterViewAnimator",typeof(GameObject))) as GameObject).GetComponent<DictionaryCharacter>();
				mCharacterTrans = mCharacter.transform;
			}
			mView = value;
			if(mView == eViewType.Small)
			{
				mCharacter.gameObject.SetActive(true);
				mCharacter.ChangeData( mData.characterType, mData.IsEvolved() );
				// The small view hides the card's children and enables Update so the figure tracks
				// the card.
				foreach(Transform child in transform)
				{
					child.gameObject.SetActive(false);
				}
				enabled = true;
			}
			else
			{
				enabled = false;
				mCharacter.gameObject.SetActive(false);
				foreach(Transform child in transform)
				{
					child.gameObject.SetActive(true);
				}
			}
		}
	}
	
	protected override void Awake ()
	{
		base.Awake ();
		mTransform = transform;
		enabled = false;
	}
	
	public void AnimateMove(Vector3 pTargetPos, System.Action<FusionItem> pOnEndAnim = null, float pTime = 0.5f)
	{
		
		this.mOnEndAnim = pOnEndAnim;
		// The start time and start position are stored; Update interpolates from them.
		this.mElapsed = Time.time;
		this.enabled = true;
		this.mTarget = pTargetPos;
		this.mStart = mTransform.position;
		this.mIsMoving = true;
	}
	
	public virtual void OnRemovedToSlot(MaterialSlot pSlot)
	{
		if(onRemovedToSlot!=null)
		{
			onRemovedToSlot(this,pSlot);
		}
	}
	
	private void OnDisable()
	{
		if(mCharacter!=null)
		{
			mCharacter.gameObject.SetActive(false);
		}
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy();
		if(mCharacter!=null)
		{
			Destroy(mCharacter.gameObject);
		}
	}
	
	private void Update()
	{
		if(mView == eViewType.Small)
		{
			mCharacterTrans.position = mTransform.position;
		}
		
		if(mIsMoving)
		{
			// After 0.25 s, mTime is 0.5 and the card is halfway.
			mTime = (Time.time - mElapsed)/0.5f;
			this.mTransform.position = Vector3.Lerp(mStart,
				mTarget,
				mTime);
			if(mTime>=1.0f)
			{
				// Finishing disables Update, runs the callback once and shows the children again,
				// which restores the full card look.
				this.enabled = false;
				
				if(mOnEndAnim!=null)
				{
					mOnEndAnim(this);
				}
				mOnEndAnim = null;
				mIsMoving = false;
				if(mCharacter!=null)
				{
					foreach(Transform child in transform)
					{
						child.gameObject.SetActive(true);
					}
				}
			}
		}
	}
}
