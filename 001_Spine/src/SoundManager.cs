using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the background music and the sound effects by clip name, loaded from Resources/Sounds.
/// The sources sit on one object kept across scenes, made on first use.
/// </summary>
public static class SoundManager
{
	private static GameObject mHost;
	private static AudioSource mMusic;
	/// <summary>
	/// One source per effect name, so different effects can overlap.
	/// </summary>
	private static Dictionary<string, AudioSource> mEffects;
	
	private static void Init()
	{
		// A destroyed host compares equal to null, so it is made again with fresh sources.
		if(mHost == null)
		{
			mHost = new GameObject("SoundManager");
			Object.DontDestroyOnLoad(mHost);
			mMusic = mHost.AddComponent<AudioSource>();
			mEffects = new Dictionary<string, AudioSource>();
		}
	}
	
	private static AudioClip LoadClip(string pClip)
	{
		return Resources.Load("Sounds/" + pClip, typeof(AudioClip)) as AudioClip;
	}
	
	/// <summary>
	/// Starts the named music from the beginning; an empty name stops the music.
	/// </summary>
	public static void PlayBGMusic(bool pLoop, string pClip)
	{
		Init();
		if(pClip.Length == 0)
		{
			mMusic.Stop();
			return;
		}
		mMusic.clip = LoadClip(pClip);
		mMusic.loop = pLoop;
		mMusic.Play();
	}
	
	public static void PlaySFX(string pClip, float pDelay)
	{
		Init();
		AudioSource source;
		if(!mEffects.TryGetValue(pClip, out source))
		{
			source = mHost.AddComponent<AudioSource>();
			source.clip = LoadClip(pClip);
			mEffects[pClip] = source;
		}
		source.PlayDelayed(pDelay);
	}
	
	/// <summary>
	/// Adds an effect player to pHost; with pRandomPitch each Play varies the pitch a little.
	/// </summary>
	public static SFXPlayer AddSFX(GameObject pHost, string pClip, bool pRandomPitch)
	{
		SFXPlayer player = pHost.AddComponent<SFXPlayer>();
		player.mClip = LoadClip(pClip);
		if(pRandomPitch)
		{
			player.mMinPitch = 0.9f;
			player.mMaxPitch = 1.1f;
		}
		return player;
	}
}
