/*
 * Camera panner whose x limits are set on game start from both main towers' x positions, the
 * screen's right-edge world x and border constants.
 */
using System;
using UnityEngine;

public class IngamePanner : CameraPanner
{
	protected override void Awake()
	{
		base.Awake();
		TowerDefenseGameplay.onGameStart += new Action(this.OnGameStart);
	}

	private void OnGameStart()
	{
		float x = this.mCam.ScreenToWorldPoint(new Vector3((float)Screen.width, 0f, 0f)).x;
		this.mMax = PlayerIngame.playerControl.towerMain.transform.position.x - x + Constant.towerBorderRight;
		this.mMin = PlayerIngame.playerAI.towerMain.transform.position.x + x - Constant.towerBorderLeft;
	}
}
