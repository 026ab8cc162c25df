// The start: does the engine's part for the first scene. It creates InitScene with its text mesh,
// runs frames until the boot has loaded the next level, and prints what happened.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] pArgs)
	{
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
		Console.WriteLine(loaded ? "boot done at " + Time.time.ToString("0.00") + " s: " + Application.loadedLevelName : "boot did not reach IntroScene");
		return loaded ? 0 : 1;
	}
}
