// Test helper: a fresh engine, persistent folder and game state for each test, and the objects a
// scene would hold, built inactive so their fields are set before Awake as the engine does.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	public static string Fresh(int pWidth = 1280, int pHeight = 720)
	{
		// The last test's objects go first, while its folder is still set: an OnDestroy may save
		// (EnergyManager saves the player and "lstGen").
		EngineLoop.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "gametest_" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", dir);
		EngineLoop.ReloadPlayerPrefs();
		EngineLoop.hostMap.Clear();
		EngineLoop.throwOnException = true;
		EngineLoop.SetScreenSize(pWidth, pHeight);
		Constant.persistentLocation = Application.persistentDataPath;
		SetStatic(typeof(GameDatabase), "mActive", null);
		SetStatic(typeof(PlayerData), "mDefault", null);
		SetStatic(typeof(PlayerData), "mIsLoaded", false);
		// What a new run of the game starts without.
		CompleteDialog.showDialog = false;
		DialogBox.mLastActivePage = null;
		GameUtility.unlockedFeatures.Clear();
		TowerDefenseGameplay.unlockedCharacters.Clear();
		PlayDialog.mOnClose = null;
		SetStatic(typeof(FBScoreSystem.FBScoreSystem), "onInitialized", null);
		SetStatic(typeof(FBScoreSystem.FBScoreSystem), "names", new System.Collections.Generic.Dictionary<string, string>());
		SetStatic(typeof(Mainmenu), "mIsFBAsked", false);
		FacebookAndroid.logout();
		TwitterAndroid.logout();
		Constant.isBuildingGame = false;
		return dir;
	}

	/// <summary>Forgets the loaded player, as a new run of the game would.</summary>
	public static void Restart()
	{
		SetStatic(typeof(PlayerData), "mDefault", null);
		SetStatic(typeof(PlayerData), "mIsLoaded", false);
	}

	public static void SetStatic(Type pType, string pName, object pValue)
	{
		pType.GetField(pName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, pValue);
	}

	/// <summary>Adds T to a new inactive object, lets pSetup fill its fields, then activates it.</summary>
	public static T Create<T>(string pName, Action<T> pSetup = null, Transform pParent = null) where T : Component
	{
		GameObject go = new GameObject(pName);
		go.SetActive(false);
		if (pParent != null)
			go.transform.parent = pParent;
		T component = go.AddComponent<T>();
		if (pSetup != null)
			pSetup(component);
		go.SetActive(true);
		return component;
	}

	/// <summary>A UI camera with the tk2d UI manager, looking at the origin.</summary>
	public static Camera UICamera()
	{
		Camera cam = Create<Camera>("UICamera", delegate(Camera c) { c.transform.position = new Vector3(0, 0, -10); });
		cam.gameObject.AddComponent<tk2dUIManager>();
		return cam;
	}

	/// <summary>A button of type T at pPos with its collider and tk2dUIItem.</summary>
	public static T Button<T>(Vector3 pPos, Action<T> pSetup = null) where T : tkButton
	{
		return Create<T>(typeof(T).Name, delegate(T b)
		{
			b.transform.position = pPos;
			b.gameObject.AddComponent<BoxCollider>();
			b.gameObject.AddComponent<tk2dUIItem>();
			if (pSetup != null)
				pSetup(b);
		});
	}

	/// <summary>Taps the screen point over pWorld and runs the frames of the tap.</summary>
	public static void Tap(Camera pCam, Vector3 pWorld)
	{
		Vector3 p = pCam.WorldToScreenPoint(pWorld);
		EngineLoop.Tap(new Vector2(p.x, p.y));
		EngineLoop.Step(3);
	}
}
