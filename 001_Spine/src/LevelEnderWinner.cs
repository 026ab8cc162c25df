/*
 * Shows the win screen, loaded once by Show. Start waits two seconds, fills the reward XP and
 * score, and plays the music, award sound and FadeIn. Two seconds later it queues LevelEnd_Win,
 * and after that clip it plays the star animations one after another.
 */
using System.Collections;
using UnityEngine;

public class LevelEnderWinner : GUIPage
{
	public tk2dTextMesh mRewardText;
	public tk2dTextMesh mScoreText;
	public Animation[] mStars ;
	
	IEnumerator Start()
	{
		yield return new WaitForSeconds(2);
		// Example: with expAward 100 and a studying upgrade value of 0.25, the text reads "125XP";
		// the bonus is truncated to an int.
		mRewardText.text = TowerDefenseGameplay.stageData.expAward+(int)(TowerDefenseGameplay.stageData.expAward * PlayerData.defaultData.GetStudyingUpgrade().value) +"XP";
		mRewardText.Commit();
		mScoreText.text = TowerDefenseGameplay.mLastScore+"";
		mScoreText.Commit();
		
		SoundManager.PlayBGMusic(true, string.Empty);
		SoundManager.PlaySFX("award", 0);
		animation.Play("FadeIn");
		Invoke("ContentsPlay", 2);
	}
	
	private void ContentsPlay() {
		animation.CrossFadeQueued("LevelEnd_Win", 1, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
		Invoke("PlayStars", animation["LevelEnd_Win"].length);
	}
	
	private void PlayStars()
	{
		StartCoroutine(_PlayStar());	
	}
	
	IEnumerator _PlayStar()
	{
		var star = StageProgress.ComputeStar(TowerDefenseGameplay.progress.points, TowerDefenseGameplay.mLastScore, TowerDefenseGameplay.progress.gameTime);

        yield return new WaitForSeconds(Time.deltaTime);
		float length = mStars[0].clip.length;
		// Plays one star per computed star, each waiting the length of the first star's clip.
		for(int i = 0; i < star; i++)
		{
			mStars[i].Play();
			yield return new WaitForSeconds(length);
		}
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		
		mInstance=null;
	}
	
	private static LevelEnderWinner mInstance;
	public static void Show() {
		if( mInstance== null)
			mInstance = (Instantiate(Resources.Load("Utilities/Prefabs/LevelEnd_Win", typeof(GameObject))) as GameObject).GetComponent<LevelEnderWinner>();
	}
}
