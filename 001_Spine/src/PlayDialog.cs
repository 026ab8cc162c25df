using System;
using System.Collections;
using UnityEngine;
using FBScoreSystem;

/// <summary>
/// Stage dialog opened from a map marker: stage number and leaderboard, then the confirm part with
/// the battle button.
/// </summary>
public class PlayDialog : GUIPage
{
	/// <summary>
	/// Runs on Hide, after the map is current again.
	/// </summary>
	public static Action mOnClose;

	public tk2dTextMesh mTitle;
	public HighscoreView mHighscores;
	public GameObject mConfirm;
	public tkButton mShareButton;

	protected StageData mStageData;
	protected StageProgress mProgress;

	private static PlayDialog mInstance;

	/// <summary>
	/// pStageNum is zero-based. One instance is kept and reused.
	/// </summary>
	public static void Show(int pStageNum)
	{
		if (mInstance == null)
		{
			mInstance = (Instantiate(Resources.Load("Utilities/Prefabs/PlayDialog", typeof(GameObject))) as GameObject).GetComponent<PlayDialog>();
		}
		// Made current first, so the leaderboard fills an active view.
		Page.SetCurrentPage(mInstance);
		mInstance.SetStage(pStageNum);
		mInstance.StartCoroutine(mInstance.ShowConfirmDialog());
	}

	public static void Hide()
	{
		Page.SetCurrentPage(Map.instance);
		if (mOnClose != null)
		{
			mOnClose();
		}
	}

	/// <summary>
	/// The close callback belongs to this scene's dialog (StartBattleTutorial's), so it goes with it.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
		mOnClose = null;
	}

	protected virtual void SetStage(int pStageNum)
	{
		mStageData = GameDatabase.active.stageList[pStageNum];
		mProgress = PlayerData.defaultData.GetProgress(mStageData.id, true);

		mTitle.text = (pStageNum + 1) + string.Empty;
		mTitle.Commit();

		mConfirm.SetActive(false);
		FBScoreSystem.FBScoreSystem.GetHighestScore(mStageData.id, Constant.highScoreLimit, delegate(UserProfile[] pUsers) {
			mHighscores.SetHighscores(mStageData.id, pUsers);
		}, true);
	}

	/// <summary>
	/// The confirm part shows once the opening clip has played.
	/// </summary>
	protected IEnumerator ShowConfirmDialog()
	{
		yield return new WaitForSeconds(animation.clip.length);
		mConfirm.SetActive(true);
	}
}
