/*
 * Button that, on release, posts a challenge message to the feed of every user in the current
 * stage's top scores except the local player. The caption shows progress, and a busy flag blocks
 * repeat presses until the caption resets.
 */
using UnityEngine;

public class Button_Send2AllHS : tkButton {

	string mMessage;
	public string mMsgLink;
	tk2dTextMesh mCaption;
	bool mIsSending = false;

	protected override void Awake ()
	{
		base.Awake ();
		mCaption = GetComponentInChildren<tk2dTextMesh>();
	}

	void OnEnable()
	{
		Reset();
	}

	public override void OnRelase ()
	{
		base.OnRelase ();
		if(!mIsSending)
		{
			mCaption.text = "Sending...";
			mCaption.Commit();
			mIsSending = true;
			MapLocation.active.RetrieveCurrentScore(delegate(int score) {
				if(score > 0) {
					mMessage = "got " + score + " on level " + (MapLocation.active.stageNum + 1) + ", are you ready to challenge him?";
				} else {
					mMessage = "wants to challenge you in vegewars!";
				}
                MapLocation.active.RetrieveTopHighscores(delegate(FBScoreSystem.UserProfile[] users) {
					foreach(FBScoreSystem.UserProfile user in users) {
						if(user.id != FBScoreSystem.FBScoreSystem.userid) {
							SocialNetworkHelper.PostFeed(mMessage, mMsgLink, null, string.Empty, string.Empty, user.id, null, SocialNetworkHelper.ePostType.Facebook);
						}
					}
				});
				// The reset runs 5 seconds after the score arrives, whether or not the top-score
				// request has answered yet.
				Invoke("Reset", 5f);
			});
		}
	}

	void Reset()
	{
		mIsSending = false;
		mCaption.text = "Send To All";
		mCaption.Commit();
	}
}
