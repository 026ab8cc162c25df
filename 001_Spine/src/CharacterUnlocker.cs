/*
 * Celebrates a newly unlocked character. ShowIfAvailable records any characters the stage unlocks;
 * if the unlock list is non-empty it spawns this prefab with a callback, otherwise it runs the
 * callback at once. The spawned object shows the first listed character and pans the game camera
 * to itself. It then waits for a tap that flies a viewer onto the UI camera and reveals a button
 * whose click runs the stored callback once.
 */
using UnityEngine;
using System.Collections;

public class CharacterUnlocker : MonoBehaviour {
	
	public tkButton mButton;
	public GameObject mWorldItem;
	public Transform mViewer;

	public Renderer mAvatar1;
	public Renderer mAvatar2;
	public tk2dTextMesh mName1;
	public tk2dTextMesh mName2;

	static System.Action mEvent;

	Camera mPanner;

	// Use this for initialization
	void Awake () 
	{
		string charKey = TowerDefenseGameplay.mUnlockedCharacters[0];
		string charName = GameDatabase.active.GetCharacterData(Constant.protagonistType, charKey).name;
		mAvatar1.material.mainTexture = CharacterData.GetAvatarTexture(charKey, false);
		mAvatar2.material.mainTexture = mAvatar1.material.mainTexture;
		mName1.text = charName;
		mName1.Commit();
		mName2.text = charName;
		mName2.Commit();
		mPanner = ((CameraPanner)FindObjectOfType(typeof(CameraPanner))).camera;
		// Placed just below and in front of the AI player's main tower.
		transform.position = PlayerIngame.playerAI.towerMain.transform.position + new Vector3(0, -0.13f, -1);
		mButton.onClick = delegate(tkButton obj) {
			// The stored callback is cleared after one call, so later clicks do nothing.
			if(mEvent != null)
				mEvent();
			mEvent = null;
		};

		StartCoroutine(MoveCamera());
	}

	bool mIsClicked = false;
	/// <summary>
	/// Holds mIsClicked true for the half-second pan so taps are ignored until the animation
	/// starts; Lerp clamps its factor, so the last frame lands exactly on endPos.
	/// </summary>
	IEnumerator MoveCamera()
	{
		mIsClicked = true;
		Transform trans = mPanner.transform;
		float time = 0;
		float elapsed = Time.time;
		Vector3 startPos = trans.position;
		Vector3 endPos = startPos;
		endPos.x = transform.position.x;
		do
		{
			time = (Time.time - elapsed)/0.5f;
			trans.position = Vector3.Lerp(startPos, endPos, time);
			yield return new WaitForEndOfFrame();
		}while(time < 1.0f);
		animation.Play();
		SoundManager.PlaySFX("pop", 0.1f);
        mIsClicked = false;
	}

	IEnumerator ShowGUI()
	{
		mWorldItem.gameObject.SetActive(false);
		mViewer.gameObject.SetActive(true);
		// Converts the world position to screen space through the game camera and back into the UI
		// camera's world, so the viewer starts where the item appeared on screen.
		Vector3 _fromGUI = mPanner.WorldToScreenPoint(transform.position);
		Vector3 _from = tk2dUIManager.Instance.UICamera.ScreenToWorldPoint(_fromGUI);
		Vector3 _to = tk2dUIManager.Instance.UICamera.transform.position;
		_to.z += 2f;
		float time = 0;
		float elapsed = Time.time;
		do
		{
			time = (Time.time - elapsed)/0.5f;
			mViewer.localScale = Vector3.Lerp(Vector3.one, new Vector3(1.7f, 1.7f, 1.7f), time);
			mViewer.position = Vector3.Lerp(_from, _to, time);
			yield return new WaitForEndOfFrame();
		}while(time < 1f);
		mButton.gameObject.SetActive(true);
	}

	// Update is called once per frame
	void Update () 
	{
        if (mIsClicked)
            return;

		// Any collider under the first touch starts the reveal, and mIsClicked stays set
		// afterwards so it happens once.
		if(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended)
		{
			Ray ray = mPanner.ScreenPointToRay(BaseScene.CursorLocation());
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				mIsClicked = true;
				StartCoroutine(ShowGUI());
			}
		}
	}

	public static void ShowIfAvailable(System.Action pOnEnd)
	{
		if(TowerDefenseGameplay.stageData.characterUnlocked != null)
		{
			PlayerData data = PlayerData.defaultData;
			foreach(string charKey in TowerDefenseGameplay.stageData.characterUnlocked)
			{
				if(!data.GetCharacterUnlocked(charKey))
				{
					data.SetCharacterUnlocked(charKey, true);
					TowerDefenseGameplay.mUnlockedCharacters.Add(charKey);
				}
			}
		}
		// Counts every key in the list, not only those added by this call.
		if(TowerDefenseGameplay.mUnlockedCharacters.Count > 0)
		{
			mEvent = pOnEnd;
			Instantiate(Resources.Load("Utilities/Prefabs/CharacterUnlocker", typeof(GameObject)));
		}
		else
		{
			pOnEnd();
		}
	}
}
