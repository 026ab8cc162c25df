/*
 * Sets the share message to the one-based level number and the stars earned.
 */
using UnityEngine;

public class ButtonShareVictory : Button_PostSocialFeed {
	protected override void Awake () {
		base.Awake ();
		mMsg = "finished level "+(TowerDefenseGameplay.stageNum+1) +" with "+ TowerDefenseGameplay.progress.stars+" stars in Vegewars!";
	}
}
