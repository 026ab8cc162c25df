// The start: does the engine's part for the first scene. It creates InitScene with its text mesh,
// runs frames until the boot has loaded the next level, and prints what happened.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] pArgs)
	{
		// "--cloud [port]": runs the cloud stand-in with the game's keys until Enter, keeping its data in cloud.json.
		if (pArgs.Length > 0 && pArgs[0] == "--cloud")
		{
			CloudServer cloud = CloudServer.Start(pArgs.Length > 1 ? int.Parse(pArgs[1]) : 1337, FBScoreSystem.Constansts.parse_APP_ID, FBScoreSystem.Constansts.parse_REST_Key, Path.Combine(Application.persistentDataPath, "cloud.json"));
			Console.WriteLine("cloud stand-in at " + cloud.baseUrl + " (Enter stops it)");
			Console.ReadLine();
			cloud.Stop();
			return 0;
		}
		EngineLoop.onLevelLoaded += delegate(string pLevel) { Console.WriteLine("level loaded: " + pLevel); };

		// The scene's objects are built inactive, so the inspector fields are set before Awake.
		GameObject scene = new GameObject("InitScene");
		scene.SetActive(false);
		GameObject label = new GameObject("Text");
		label.transform.parent = scene.transform;
		InitScene init = scene.AddComponent<InitScene>();
		init.mText = label.AddComponent<tk2dTextMesh>();
		Console.WriteLine("screen " + Screen.width + "x" + Screen.height + ", data in " + Application.persistentDataPath);
		scene.SetActive(true);

		string text = null;
		bool loaded = EngineLoop.RunUntil(delegate
		{
			if (init != null && init.mText != null && init.mText.text != text)
			{
				text = init.mText.text;
				Console.WriteLine("text: " + text);
			}
			return Application.loadedLevelName.StartsWith("IntroScene_");
		}, 30f);
		Console.WriteLine("levels asked for: " + string.Join(", ", EngineLoop.loadedLevels));
		Console.WriteLine(loaded ? "boot done at " + Time.time.ToString("0.00") + " s: " + Application.loadedLevelName : "boot did not reach IntroScene");
		return loaded ? 0 : 1;
	}
}
