using System;
using UnityEngine;

/// <summary>
/// Panel of the complete dialog for a beaten friend: brag posts to the friend's feed (Done), close
/// just hides it (Seen).
/// </summary>
public class PlayDialog_Beat : MonoBehaviour
{
	public enum eStatus
	{
		Done,
		Seen
	}

	public tk2dTextMesh mMsg;
	public tkButton mBrag;
	public tkButton mClose;

	private Action<eStatus> mEvent;

	public void Show(string pUserId, int pScore, string pStageId, Action<eStatus> pEvent)
	{
		gameObject.SetActive(true);
		mEvent = pEvent;

		mMsg.text = "You beat " + FBScoreSystem.FBScoreSystem.RetrieveProfile(pUserId).name + "'s score " + pScore + "!";
		mMsg.Commit();

		mBrag.onClick = delegate(tkButton obj) {
			SocialNetworkHelper.PostFeed("just beat your score on stage " + pStageId + " in Vegewars!", string.Empty, null, string.Empty, string.Empty, pUserId);
			Close(eStatus.Done);
		};
		mClose.onClick = delegate(tkButton obj) {
			Close(eStatus.Seen);
		};
	}

	private void Close(eStatus pStatus)
	{
		gameObject.SetActive(false);
		mEvent(pStatus);
	}
}
