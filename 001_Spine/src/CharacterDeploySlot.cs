/*
 * Shows one of two banks of character deploy buttons and switches between them on a quick vertical
 * swipe. Awake files the player's characters into a ten-entry table by deploy button ID; setting
 * the static slot loads the matching half into the buttons and raises onChangeSlot, and needs
 * instance set first.
 */
using UnityEngine;

public class CharacterDeploySlot : MonoBehaviour {

	public static CharacterDeploySlot instance;
	public enum eSlotType
	{
		Primary,
		Secondary,
		Count
	}

	public Button_DeployCharacter[] mButtonsDeploy;
		
	public static System.Action<eSlotType> onChangeSlot;

	CharacterItemData[] mInventory;
	float mMinDistance;
	float mMaxXSwipe;
	static eSlotType mSlot;
	public static eSlotType slot
	{
		get
		{
			return mSlot;
		}
		set
		{
			mSlot = value;
			// Primary reads entries 0 to 4 and Secondary 5 to 9, so this assumes at most five
			// buttons.
			int baseIndex = value == eSlotType.Primary ? 0 : 5;
			for(int n = instance.mButtonsDeploy.Length, i = 0; i < n; i++)
			{
				if(instance.mInventory[baseIndex + i].characterType != null)
				{
					instance.mButtonsDeploy[i].SetCharacter(instance.mInventory[baseIndex + i]);
				}
				else
				{
					instance.mButtonsDeploy[i].SetCharacter(new CharacterItemData(string.Empty, 0, 0));
				}
			}
			if(onChangeSlot != null)
				onChangeSlot(value);
		}
	} 

	// Use this for initialization
	void Awake () 
	{
		instance = this;
		mInventory = new CharacterItemData[10];
		foreach(CharacterItemData data in PlayerData.defaultData.characterInventory)
		{
			if(data.deployButtonID > 0)
			{
				// IDs are 1-based: ID 7 lands in entry 6, the second Secondary button; an ID of 0
				// or below stays off both banks.
				mInventory[data.deployButtonID - 1] = data;
			}
		}
		TowerDefenseGameplay.onGameStart += delegate {
			slot = eSlotType.Primary;
		};

		// Swipe limits, e.g. 108 pixels up or down and under 192 sideways on a 1920 by 1080
		// screen.
		mMinDistance = Screen.height * 0.1f;
		mMaxXSwipe = Screen.width * 0.1f;
	}

	void OnDestroy()
	{
		onChangeSlot = null;
		instance = null;
	}

	public void OnGameover()
	{
		foreach(Button_DeployCharacter button in mButtonsDeploy)
		{
			button.collider.enabled = false;
		}
	}
	public void OnContinue()
	{
		foreach(Button_DeployCharacter button in mButtonsDeploy)
		{
			button.collider.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.touchCount > 0)
		{
			switch(Input.touches[0].phase)
			{
			case TouchPhase.Began:
				OnPressed();
				break;
			case TouchPhase.Ended:
				OnRelease();
				break;
			}
		}
	}

	Vector3 mCursor;
	float mInitY;
	float mInitX;
	float mElapsed;
	void OnPressed()
	{
		mCursor = BaseScene.CursorLocation();
		mInitY = mCursor.y;
		mInitX = mCursor.x;
		mElapsed = Time.time;
	}

	void OnRelease()
	{
		// A swipe counts only if released within 0.3 seconds of the press; a negative vertical
		// change steps forward, a positive one back.
		if((Time.time - mElapsed) < 0.3f)
		{
			mCursor = BaseScene.CursorLocation();

			float dist = mCursor.y - mInitY;
			if(Mathf.Abs(dist) > mMinDistance && (Mathf.Abs(mCursor.x - mInitX) < mMaxXSwipe))
			{
				eSlotType next;
				if(dist < 0)
				{
					next = slot + 1;
				}
				else
				{
					next = slot - 1;
				}
				int slotIndex = (int)next;
				// With two slots the step wraps around, e.g. Secondary + 1 = Count becomes Primary
				// and Primary - 1 = -1 becomes Secondary; only the wrapped slot is set.
				if(slotIndex >= (int)eSlotType.Count)
					next = CharacterDeploySlot.eSlotType.Primary;
				else if(slotIndex < 0)
					next = CharacterDeploySlot.eSlotType.Secondary;
				slot = next;

				SoundManager.PlaySFX("vending_machine", 0f);
			}
		}
	}
}
