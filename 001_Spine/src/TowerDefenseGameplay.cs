/*
 * Runs one tower defense round, with the round state held in statics so it survives the scene
 * load. StartGameplay picks the stage and loads the scene. Awake deducts energy and builds the
 * background, Start sets up both players, and OnGameStart, after the fade-in, starts the timer and
 * play. Gameover runs once per round: it records score, stars, unlocks and experience, then saves.
 * Continue resumes a lost round and Retry reloads the stage.
 */
using UnityEngine;
using System.Collections.Generic;
using FBScoreSystem;

public class TowerDefenseGameplay : BaseScene
{
	public static System.Action onGameStart;
	public static System.Action onPause;
	public static System.Action onResume;
	
	public static System.Action<PlayerIngame, PlayerIngame> onGameover;
    public static PlayerIngame mWinner;
    public static PlayerIngame mLoser;
    public static int mLastScore;
	/// <summary>
	/// Stays true from Awake until OnGameStart, and again after Gameover. It blocks a second
	/// Gameover and the pause menu.
	/// </summary>
	protected static bool mIsGameover;
	private static float mElapsed;
	
    public Animation mGUIAnim;
    private static TowerDefenseGameplay mInstance;
	private static StageProgress mStageProgress;
    private static Animation mSGUIAnim;
    internal static StageData mStageData;
    private static int mStageNum = -1;
    internal static  List<string> mUnlockedCharacters = new List<string>(); 

    public static StageProgress progress
    {
        get
        {
            return mStageProgress;
        }
    }

    public static StageData stageData
    {
        get
        {
            return mStageData;
        }
    }

    public static int stageNum
    {
        get 
        {
            return mStageNum;
        }
    }

    public static List<string> unlockedCharacters
    {
        get
        {
            return mUnlockedCharacters;
        }
    }

    public static void StartGameplay(int pStage)
	{
        // pStage counts from 1 and mStageNum from 0, so stage 1 is index 0. Stages 1 and 3 load
        // the tutorial scene; both paths load the aspect-suffixed variant.
        mStageNum = pStage - 1;
		mStageData = GameDatabase.active.stageList[mStageNum];
		mIsGameover = false;
        if(pStage != 1 && pStage != 3)
            BaseScene.LoadScene("TowerDefenseGameplay" , true);
        else
            BaseScene.LoadScene("TutorialScene" , true);
	}
	
	protected override void Awake()
    {
        // Stored for the static Continue, which calls OnGameStart on this instance.
        mInstance = this;

		base.Awake();
        
        // With no scene loaded through LoadScene yet, stage 5 is started and the rest of the setup
        // is skipped.
        if (BaseScene.lastLoadedScene == null || BaseScene.lastLoadedScene == string.Empty)
        {
            StartGameplay(5);
            return;
        }

        mIsGameover = true;
        
        // Energy is charged on every wake of this scene, including reloads from Retry.
        EnergyManager.count -= mStageData.energyConsumption;
        
        // An empty location name falls back to the BG1 background.
        if (mStageData.locationName.Length == 0)
        {
            mStageData.locationName = "BG1";
        }

        Instantiate(Resources.Load("Backgrounds/" + mStageData.locationName + "/Prefab/Background", typeof(GameObject)));
        // Static copy, so the static Gameover can play the exit animation.
        mSGUIAnim = mGUIAnim;
        SoundManager.PlayBGMusic(true, "quirky_little_tale");
		mIsGameover = true;
	}
	
	protected virtual void Start()
    {
		mStageProgress = PlayerData.defaultData.GetProgress(mStageData.id, true);
		ControlledPlayer user = FindObjectOfType(typeof(ControlledPlayer)) as ControlledPlayer;
		AIPlayer ai = FindObjectOfType(typeof(AIPlayer)) as AIPlayer;
		user.Initialize(PlayerData.defaultData, Constant.protagonistType);
		
		PlayerData aiData = PlayerData.Load("AI");
		// The AI side loads its own saved data under the name "AI".
		ai.Initialize(aiData, Constant.enemyType);
	}
	
	protected override void OnGameStart()
    {
		base.OnGameStart();
        
        // Continue calls this again, so after a continue the game time is counted from the
        // continue.
        mElapsed = Time.time;
		mIsGameover = false;
        
		if (onGameStart != null)
		{
			onGameStart();
		}
		
        mGUIAnim.Play("IngameMenu_Entrance");
	}

	public static void Gameover(PlayerIngame pWinner, PlayerIngame pLoser)
    {
		// Only the first call in a round does anything. The flag is set before the players and
		// listeners are notified, so any call they make back into Gameover is ignored.
		if (!mIsGameover)
        {
			mStageProgress.gameTime = Time.time - mElapsed;
            mWinner = pWinner;
            mLoser = pLoser;
			
			// Stops manual panning and adds the game-over camera behaviour.
			CameraPanner camPanner = FindObjectOfType(typeof(CameraPanner)) as CameraPanner;
			camPanner.enabled = false;
			camPanner.gameObject.AddComponent<CamOnGameover>();
            
            mSGUIAnim.Play("IngameMenu_Exit");
            
            mIsGameover = true;
            pWinner.OnGameover();
            pLoser.OnGameover();
			if (onGameover != null)
			{
				onGameover(pWinner, pLoser);
			}
			
			PlayerData data = PlayerData.defaultData;

            if (pWinner == PlayerIngame.playerControl)
            {
                mUnlockedCharacters.Clear();

                // Winning the furthest unlocked stage unlocks the next one. Both values count from
                // 0.
                if (stageNum == data.lastUnlockedStage)
                {
                    data.lastUnlockedStage++;
                }

                // Feature unlocks by stage index: 0 unlocks store and rewards; 1 unlocks fusion,
                // plus lotto only if fusion was still locked; 4 unlocks upgrades and fbConnect; 6
                // unlocks dic.
                if (mStageNum < 11)
                {
                    switch(mStageNum)
                    {
                        case 0:
                        {
                            if (GameUtility.IsFeatureUnlocked("store") == false)
                            {
                                GameUtility.UnlockFeature("store");
                            }
                            
                            if (GameUtility.IsFeatureUnlocked("rewards") == false)
                            {
                                GameUtility.UnlockFeature("rewards");
                            }
                        }
                        break;
                        
                        case 1:
                        {
                            if (GameUtility.IsFeatureUnlocked("fusion") == false)
                            {
                                GameUtility.UnlockFeature("fusion");
                                GameUtility.UnlockFeature("lotto");
                            }
                        }
                        break;
                        
                        case 4:
                        {
	                        if (GameUtility.IsFeatureUnlocked("upgrades") == false)
	                        {
	                            GameUtility.UnlockFeature("upgrades");
	                        }
	                        
	                        if (GameUtility.IsFeatureUnlocked("fbConnect") == false)
	                        {
	                            GameUtility.UnlockFeature("fbConnect");
	                        }
						}
	                    break;
                        
                        case 6:
                        {
                            if (GameUtility.IsFeatureUnlocked("dic") == false)
                            {
                                GameUtility.UnlockFeature("dic");
                            }
                        }
                        break;
                    }
                }
                
				// Uses the score animator's target value rather than the displayed value, then
				// combines it with the round time.
				int score = ((ControlledPlayer)PlayerIngame.playerControl).mScoreAnimator.targetValue;
				int currentScore = StageProgress.ComputeScore(score, mStageProgress.gameTime);
                mLastScore = currentScore;
				// Only a new best changes stars and points. Stars are computed from the old best
				// before it is overwritten, so this order must stay.
				if (currentScore > mStageProgress.points)
                {
					mStageProgress.stars = StageProgress.ComputeStar(mStageProgress.points, currentScore, mStageProgress.gameTime);
					mStageProgress.points = currentScore;

                    // Finds the user in the returned list and records the entry after them as the
                    // one to beat. Example: [A, me, B] gives index 1, so B is recorded. If the
                    // user is absent the index equals the length, and nothing is set.
                    FBScoreSystem.FBScoreSystem.GetHighestScore(mStageData.id, 
                                                                Constant.highScoreLimit, 
                                                                delegate(UserProfile[] users)
                    {
                        string userID = FBScoreSystem.FBScoreSystem.userid;
                        int index = 0;

                        foreach(UserProfile user in users)
                        {
                            if(user.id == userID)
                                break;
                            else
                                index++;
                        }

                        if(index < users.Length)
                        {
                            if(index+1 < users.Length)
                            {
                                CompleteDialog.userBeat = users[index+1].id;
                                users[index+1].RetrieveScore(mStageData.id, true, delegate(string stageID, int beatScore)
                                {
                                    CompleteDialog.userScore = beatScore;
                                });
                            }
                        }
                    }, true);

                    CompleteDialog.showDialog = true;
                    CompleteDialog.lastLevel = stageNum;
                    FBScoreSystem.FBScoreSystem.RetrieveMe().SetScore(mStageData.id, currentScore);
				}
				
				// Progress is stored on every win, including the updated game time, even when the
				// best score did not improve.
				data.SetProgress(mStageData.id, mStageProgress);

                CharacterUnlocker.ShowIfAvailable(LevelEnderWinner.Show);
                // Example: an award of 100 with a 0.25 upgrade gives 100 + 25 = 125.
                PlayerData.defaultData.experience += stageData.expAward + (int)(stageData.expAward * PlayerData.defaultData.GetStudyingUpgrade().value);

                AnalyticsHelper.LevelComplete(true, stageNum, mStageProgress.stars);
			}
			else {
                AnalyticsHelper.LevelComplete(false, stageNum, 0);
                LevelEnderLose.Show();
            }

            // Saved after both wins and losses.
            PlayerData.defaultData.Save();
		}
	}

    public static void Retry()
    {
        // Retry costs cash and saves it before reloading. mStageNum + 1 converts back to the
        // 1-based stage.
        PlayerData.defaultData.cash -= Constant.retry_CashAmount;
        PlayerData.defaultData.Save();
        StartGameplay(mStageNum + 1);
    }
	
	/// <summary>
	/// Closes the lose dialog and re-enables panning. Both players then continue, and OnGameStart
	/// resets the timer, clears the game-over flag and replays the menu entrance.
	/// </summary>
	public static void Continue()
    {
        Destroy(LevelEnderLose.mInstance.gameObject);
        CameraPanner camPanner = FindObjectOfType(typeof(CameraPanner)) as CameraPanner;
        camPanner.enabled = true;
		mWinner.Continue();
		mLoser.Continue();
        mInstance.OnGameStart();
		System.GC.Collect();
	}
	
	protected virtual void OnApplicationPause(bool pIsPause)
    {
		// The settings menu opens on pause only while a round is in play.
		if (pIsPause && !mIsGameover)
        {
			SettingsMenu.Show(true);
		}
	}

	protected virtual void OnApplicationFocus(bool pFocus)
    {
		if (!pFocus && !mIsGameover)
        {
			SettingsMenu.Show(true);
		}
	}

	protected virtual void OnDestroy()
    {
		// Static events are cleared, so handlers on this scene's objects are not called after the
		// scene is gone.
		onGameover = null;
		onGameStart = null;
		onPause = null;
		onResume = null;
        GBoostHelper.HideSmall();
        EffectFactory.Clear();
	}
}
