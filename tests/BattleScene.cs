// Test fixture: the objects the battle scene (TowerDefenseGameplay_<aspect>) holds, made after
// TowerDefenseGameplay.StartGameplay(n) has loaded that level, as the scene would hold them.
using System;
using UnityEngine;

public static class BattleScene
{
	public static TowerDefenseGameplay gameplay;
	public static Animation hud;
	public static ControlledPlayer player;
	public static AIPlayer ai;
	public static Camera uiCamera;
	public static Camera mainCamera;
	public static IngamePanner panner;
	public static CharacterDeploySlot slot;
	public static Button_DeployCharacter[] deployButtons;
	public static Button_UpgradeWallet walletButton;
	public static Button_Cannon cannonButton;
	public static Button_Pause pauseButton;
	public static bool started;

	/// <summary>
	/// A fresh world; pPlayer may change the saved player first. StartGameplay(pStage) runs until
	/// its level is loaded, then the scene objects are made and, with pRunToStart, frames run until
	/// the fade-in has raised onGameStart. The cannon button needs the cannon prefabs. pBuilding
	/// sets Constant.isBuildingGame for this battle.
	/// </summary>
	public static void Open(int pStage, Action<PlayerData> pPlayer = null, bool pWalletButton = true,
		bool pCannonButton = false, bool pRunToStart = true, bool pBuilding = false)
	{
		World.Fresh();
		Constant.isBuildingGame = pBuilding;
		// Statics of the last battle that nothing in the new one resets before reading them.
		TowerDefenseGameplay.onGameStart = null;
		TowerDefenseGameplay.mWinner = null;
		TowerDefenseGameplay.mLoser = null;
		World.SetStatic(typeof(TowerManager), "mIsInit", false);
		World.SetStatic(typeof(EnergyManager), "mNotInit", true);
		walletButton = null;
		cannonButton = null;
		started = false;
		if (pPlayer != null)
			pPlayer(PlayerData.defaultData);

		TowerDefenseGameplay.StartGameplay(pStage);
		string level = (pStage == 1 || pStage == 3 ? "TutorialScene" : "TowerDefenseGameplay") + "_HDPI";
		if (!EngineLoop.RunUntil(() => Application.loadedLevelName == level, 5f))
			throw new Exception("battle level not loaded");

		uiCamera = World.UICamera();
		panner = World.Create<IngamePanner>("MainCamera", delegate(IngamePanner p)
		{
			p.gameObject.tag = "MainCamera";
			p.transform.position = new Vector3(0, 1.2f, -10);
			Camera cam = p.gameObject.AddComponent<Camera>();
			cam.orthographicSize = 1.5f;
			p.mCam = cam;
		});
		mainCamera = panner.camera;

		player = World.Create<ControlledPlayer>("Player", delegate(ControlledPlayer p)
		{
			p.mWalletCapacityLbl = Child<tk2dTextMesh>(p.transform, "WalletLabel");
			p.mScoreAnimator = Child<CountAnimator>(p.transform, "Score");
			p.mScoreAnimator.mText = p.mScoreAnimator.gameObject.AddComponent<tk2dTextMesh>();
			p.mScoreAnimator.transform.position = new Vector3(6, 4, 0);
		});
		ai = World.Create<AIPlayer>("AI");

		deployButtons = new Button_DeployCharacter[5];
		for (int i = 0; i < deployButtons.Length; i++)
			deployButtons[i] = World.Button<Button_DeployCharacter>(new Vector3(-3 + i * 1.5f, -4, 0), delegate(Button_DeployCharacter b)
			{
				b.gameObject.AddComponent<tk2dSprite>();
				Child<MeshRenderer>(b.transform, "ButtonGraphic");
				Child<MeshRenderer>(b.transform.FindChild("ButtonGraphic"), "Avatar");
				Child<MeshRenderer>(b.transform.FindChild("ButtonGraphic"), "BG");
				b.mProgressBar = Child<tk2dUIProgressBar>(b.transform, "Progress");
				b.mMesh = Child<tk2dTextMesh>(b.transform, "Cost");
				b.mLevelMesh = Child<tk2dTextMesh>(b.transform, "Level");
			});
		slot = World.Create<CharacterDeploySlot>("CharacterDeploySlot", delegate(CharacterDeploySlot s) { s.mButtonsDeploy = deployButtons; });

		pauseButton = World.Button<Button_Pause>(new Vector3(-7, 4, 0));
		if (pWalletButton)
			walletButton = World.Button<Button_UpgradeWallet>(new Vector3(6, -4, 0), delegate(Button_UpgradeWallet b)
			{
				b.gameObject.AddComponent<tk2dSprite>();
				Child<tk2dTextMesh>(b.transform, "Cost");
				b.mProgressBar = Child<tk2dUIProgressBar>(b.transform, "Progress");
			});
		if (pCannonButton)
			cannonButton = World.Button<Button_Cannon>(new Vector3(-6, -4, 0), delegate(Button_Cannon b)
			{
				b.gameObject.AddComponent<tk2dSprite>();
				b.mProgressBar = Child<tk2dUIProgressBar>(b.transform, "Progress");
			});

		gameplay = World.Create<TowerDefenseGameplay>("TowerDefenseGameplay", delegate(TowerDefenseGameplay g)
		{
			g.defaultAspect = BaseScene.eAspectType.HDPI;
			hud = Child<Animation>(g.transform, "HUD");
			hud.clips = new[] { "IngameMenu_Entrance", "IngameMenu_Exit" };
			hud.playAutomatically = false;
			g.mGUIAnim = hud;
		});
		TowerDefenseGameplay.onGameStart += delegate { started = true; };

		if (pRunToStart && !EngineLoop.RunUntil(() => started, 3f))
			throw new Exception("battle did not start");
	}

	/// <summary>Taps a HUD button through the UI camera.</summary>
	public static void Tap(Component pButton)
	{
		World.Tap(uiCamera, pButton.transform.position);
	}

	/// <summary>Waits until deploy button pIndex is ready, taps it and returns the unit it sent.</summary>
	public static Destructable Deploy(int pIndex)
	{
		Button_DeployCharacter b = deployButtons[pIndex];
		if (!EngineLoop.RunUntil(() => b.state == Button_DeployCharacter.eState.Idle, 10f))
			throw new Exception("deploy button not ready: " + b.state);
		Tap(b);
		CharacterHandler handler = player.characterHandler[b.mCharacterID];
		return handler.activeCharacters[handler.activeCount - 1];
	}

	/// <summary>The AI units alive now.</summary>
	public static System.Collections.Generic.List<Destructable> AIUnits()
	{
		System.Collections.Generic.List<Destructable> units = new System.Collections.Generic.List<Destructable>();
		foreach (CharacterHandler h in ai.characterHandler.Values)
			units.AddRange(h.activeCharacters);
		return units;
	}

	/// <summary>Runs until a main tower falls (Gameover has picked a loser) or pSeconds pass.</summary>
	public static bool RunUntilGameover(float pSeconds)
	{
		return EngineLoop.RunUntil(() => TowerDefenseGameplay.mLoser != null, pSeconds);
	}

	static T Child<T>(Transform pParent, string pName) where T : Component
	{
		GameObject go = new GameObject(pName);
		go.transform.parent = pParent;
		go.transform.localPosition = Vector3.zero;
		return go.AddComponent<T>();
	}
}
