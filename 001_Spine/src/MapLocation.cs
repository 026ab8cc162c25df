/*
 * Map marker for one stage, a button that unlocks from the player's progress and opens the play
 * dialog. Stage data and progress load lazily on first use. Awake sets the static active marker to
 * the current stage and, for cleared stages, places an avatar showing the top Facebook scorer,
 * from a cached top-ten query that may wait for the score system to initialise. OnDestroy drops
 * the cache, pending callbacks and the initialise subscription.
 */
using FBScoreSystem;

using System;
using UnityEngine;

public class MapLocation : tkButton
{
	/// <summary>
	/// Marker of the stage to play next; Button_GotoLocation and MapPanner read it.
	/// </summary>
	public static MapLocation active;

	public int stageNum;
	public tk2dTextMesh mText;

	private int mStar = 0;
	public int star
	{
		get { return mStar; }
	}

	private bool mIsUnlocked;
	public bool isUnlocked
	{
		get { return mIsUnlocked; }
		set { mIsUnlocked = value; }
	}

	private UserProfile mHighestUser = null;
	private UserProfile userHighestScore
	{
		get { return mHighestUser; }
	}

	private bool mIsLoadedStage = false;
	private StageData mStageData;
	public StageData stageData
	{
		get
		{
			if (!mIsLoadedStage)
			{
				mIsLoadedStage = true;
				// stageNum is the index into the database's stage list.
				mStageData = GameDatabase.active.stageList[stageNum];
			}
			return mStageData;
		}
	}

	private bool mIsLoadedProgress = false;
	private StageProgress mProgress;
	public StageProgress progress
	{
		get
		{
			if (!mIsLoadedProgress)
			{
				mIsLoadedProgress = true;
				mProgress = PlayerData.defaultData.GetProgress(stageData.id, true);
			}
			return mProgress;
		}
	}


	protected override void Awake()
	{
		base.Awake();

		// Shown 1-based: stageNum 0 reads "1".
		mText.text = (stageNum + 1) + string.Empty;
		mText.Commit();

		// skip retrieve other if not unlocked
		int lastUnlocked = PlayerData.defaultData.lastUnlockedStage;

		// With lastUnlocked 4, stages 0 to 3 are cleared and get an avatar and their stars, stage
		// 4 becomes active, and stage 5 on is unlocked only if its own progress says so.
		if (stageNum < lastUnlocked)
		{
			LoadAvatarPrefab();
		}

		// check if this instance is the current unlocked stage
		if (lastUnlocked >= stageNum)
		{
			isUnlocked = true;
			if (lastUnlocked == stageNum)
			{
				active = this;
			}
			else
			{
				mStar = progress.stars;
			}
		}
		else
		{
			isUnlocked = progress.isUnlocked;
		}
	}

	public void DisplayUserLabel()
	{
	}

	public void Goto()
	{
		// Gameplay takes the 1-based stage number.
		TowerDefenseGameplay.StartGameplay(stageNum + 1);
	}

	public override void OnRelase()
	{
		base.OnRelase();

		if (!isUnlocked)
			return;

		if (isUnlocked)
		{
			active = this;
			PlayDialog.Show(stageNum);
		}
	}

	public override void OnPush()
	{
		base.OnPush();

		if (!isUnlocked)
		{
			// Pressing a locked marker only plays a sound.
			SoundManager.PlaySFX("pop", 0);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		active = null;
		mTopScores = null;
		mTopScoresResult = null;
		// A wait for the score system goes with the marker.
		FBScoreSystem.FBScoreSystem.onInitialized -= mOnInitialized;
	}

	private Action<FBScoreSystem.eResult> mOnInitialized;

	void LoadAvatarPrefab()
	{
		// Places the avatar beside the marker when a Facebook session is valid or "fbConnect" is
		// unlocked, and fetches at once plus again when the score system finishes initialising.
		if (SocialNetworkHelper.IsFacebookSessionValid() || GameUtility.IsFeatureUnlocked("fbConnect"))
		{
			GameObject obj = Instantiate(Resources.Load("Utilities/Prefabs/Avatar")) as GameObject;
			obj.transform.parent = transform.parent;
			obj.transform.localPosition = new Vector3(0.29f, 0.027f, -0.2764422f);
			
			RetrieveUser(obj);
			if (!FBScoreSystem.FBScoreSystem.isInitialize)
			{
				mOnInitialized = delegate(FBScoreSystem.eResult result) {
					if (obj != null)
					{
						RetrieveUser(obj);
					}
				};
				FBScoreSystem.FBScoreSystem.onInitialized += mOnInitialized;

			}
		}
		else
		{

			Action<FBScoreSystem.eResult> action = null;

			// Otherwise waits for initialisation: on Success the whole check runs again; any
			// result removes this handler.
			action = delegate(FBScoreSystem.eResult res) {
				if (res == FBScoreSystem.eResult.Success)
				{
					LoadAvatarPrefab();
				}
				FBScoreSystem.FBScoreSystem.onInitialized -= action;
			};	

			// Kept so OnDestroy can unsubscribe either handler.
			mOnInitialized = action;
			FBScoreSystem.FBScoreSystem.onInitialized += action;
		}
	}
	
	void RetrieveUser(GameObject pObject)
	{
		// Shows the stage's top scorer, or the player's own profile when the list is empty; a null
		// list changes nothing.
		RetrieveTopHighscores(delegate(UserProfile[] user) {
			if (pObject != null && user != null)
			{
				UserProfile res = null;
				if (user.Length > 0)
				{
					res = user[0];
				}
				else
				{
					res = FBScoreSystem.FBScoreSystem.RetrieveProfile("me");
				}

				if (res.profileImage.texture == null)
				{
					// Blank image until a texture is cached.
					pObject.renderer.material.mainTexture = ProfileImage.blankProfile;
				}
				else
				{
					pObject.renderer.material.mainTexture = res.profileImage.texture;
				}
				
				// fetch only previously fetched image, if it's outdated it will start on its own
				res.RetrieveServer(false, delegate(object requestObj, IFBData data) {
					(requestObj as Renderer).material.mainTexture = (data as UserProfile).profileImage.texture;
				}, pObject.renderer);
			}
		});
	}

	UserProfile[] mTopScores = null;
	private Action<UserProfile[]> mTopScoresResult = null;
	private bool mIsRetrieving = false;

	public void RetrieveTopHighscores(Action<UserProfile[]> pOnResult)
	{
		// Each call made while no result is cached starts a query for the top 10 and adds its
		// callback; the first reply calls every queued callback and clears them.
		if (mTopScores == null)
		{
			mTopScoresResult += pOnResult;
			mIsRetrieving = true;
			FBScoreSystem.FBScoreSystem.GetHighestScore(stageData.id, 10, delegate(UserProfile[] userdata) {
				mIsRetrieving = false;
				if (userdata != null && userdata.Length > 0)
				{
					mTopScores = userdata;
				}
				else
				{
					// An empty or null reply is not cached, so the next call queries again, while
					// the queued callbacks still receive it as it came.
					mTopScores = null;
				}

				if (mTopScoresResult != null)
				{
					mTopScoresResult(userdata);
					mTopScoresResult = null;
				}
			}, true);
		}
		else if (pOnResult != null)
		{
			pOnResult(mTopScores);
		}
	}
	
	public void RetrieveCurrentScore(Action<int> pResult)
	{
		if (isUnlocked)
		{
			FBScoreSystem.FBScoreSystem.RetrieveMe().RetrieveScore(stageData.id, false, delegate(string scoreID, int score) {
				pResult(score);
			});
		}
		else
		{
			// Locked stages report 0 without a query.
			pResult(0);
		}
	}

	public void CancelAllRetrieve()
	{
		// Drops queued callbacks only; a running query still completes and fills the cache.
		mTopScoresResult = null;
	}
}
