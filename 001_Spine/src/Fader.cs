using System;
using UnityEngine;

public class Fader : GUIPage
{
	/// <summary>
	/// Static, so starting a second fade before the first ends replaces the first callback.
	/// </summary>
	private static Action<Fader> mEvent;

	public static void FadeIn(Action<Fader> pOnEnd)
	{
		Fader.Play(pOnEnd, "FadeIn_Dark");
	}

	public static void FadeOut(Action<Fader> pOnEnd)
	{
		Fader.Play(pOnEnd, "Fadeout_Dark");
	}

	private static void Play(Action<Fader> pOnEnd, string pAnimation)
	{
		GameObject faderObject = UnityEngine.Object.Instantiate(Resources.Load("Utilities/Prefabs/Fader", typeof(GameObject))) as GameObject;
		faderObject.animation.Play(pAnimation);
		Fader.mEvent = pOnEnd;
	}

	public override void OnActivate()
	{
		base.OnActivate();
		// The 0.1 second margin lets the last animation frame show before the callback runs.
		base.Invoke("OnEnd", base.animation.clip.length + 0.1f);
	}

	private void OnEnd()
	{
		Action<Fader> onEnd = Fader.mEvent;
		// Cleared before the call, so each callback runs at most once and one it sets for another
		// fade stays.
		Fader.mEvent = null;
		if (onEnd != null)
		{
			onEnd(this);
		}
	}
}
