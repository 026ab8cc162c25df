// Stand-in for 2D Toolkit's tk2dSpriteAnimator: plays clips of its library by time (nothing drawn).
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation library;
	public int defaultClipId;
	public bool playAutomatically;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	private tk2dSpriteAnimationClip mClip;
	private float mFps;
	// Time into the clip in frames, and the last frame entered (both count on across loops).
	private float mTime;
	private int mFrame;
	private bool mPlaying;
	private bool mPaused;
	// Changes with every Play/Stop, so a callback that restarts the animator ends the old pass.
	private int mPlayId;

	public tk2dSpriteAnimation Library
	{
		get { return library; }
		set { library = value; }
	}

	public tk2dBaseSprite Sprite
	{
		get
		{
			tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
			return sprite != null ? sprite : gameObject.AddComponent<tk2dSprite>();
		}
	}

	public tk2dSpriteAnimationClip DefaultClip
	{
		get
		{
			tk2dSpriteAnimationClip[] clips = Lib().clips;
			if (clips != null && clips.Length > 0)
				return defaultClipId >= 0 && defaultClipId < clips.Length ? clips[defaultClipId] : null;
			return Lib().GetClipByName("Default");
		}
	}

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return mClip; }
	}

	public bool Playing
	{
		get { return mPlaying; }
	}

	public bool Paused
	{
		get { return mPaused; }
		set { mPaused = value; }
	}

	public float ClipFps
	{
		get { return mFps; }
		set { mFps = value; }
	}

	public bool IsPlaying(string pName)
	{
		return mPlaying && mClip != null && mClip.name == pName;
	}

	public tk2dSpriteAnimationClip GetClipByName(string pName)
	{
		return Lib().GetClipByName(pName);
	}

	public void Play()
	{
		Play(DefaultClip);
	}

	public void Play(string pName)
	{
		Play(GetClipByName(pName));
	}

	public void Play(tk2dSpriteAnimationClip pClip)
	{
		Play(pClip, 0, 0);
	}

	// Restarts pClip at pStartTime seconds; pOverrideFps of 0 or less keeps the clip's fps.
	public void Play(tk2dSpriteAnimationClip pClip, float pStartTime, float pOverrideFps)
	{
		if (pClip == null)
			return;
		mClip = pClip;
		mFps = pOverrideFps > 0 ? pOverrideFps : pClip.fps;
		mTime = pStartTime * mFps;
		mFrame = (int)mTime - 1;
		mPlaying = true;
		mPaused = false;
		mPlayId++;
	}

	public void Stop()
	{
		mPlaying = false;
		mPlayId++;
	}

	private void Start()
	{
		if (playAutomatically)
			Play();
	}

	// With no library the animator makes up a placeholder one, so named clips still play.
	private tk2dSpriteAnimation Lib()
	{
		if (library == null)
			library = new tk2dSpriteAnimation();
		return library;
	}

	private void Update()
	{
		if (!mPlaying || mPaused)
			return;
		int id = mPlayId;
		tk2dSpriteAnimationClip clip = mClip;
		int count = Math.Max(clip.frames.Length, 1);
		bool loop = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop;
		mTime += Time.deltaTime * mFps;
		// The small margin keeps float steps such as 3 x 1/3 from missing a whole frame.
		int last = (int)(mTime + 0.0001f);
		if (!loop && last > count - 1)
			last = count - 1;
		while (mFrame < last)
		{
			mFrame++;
			int frame = mFrame % count;
			if (frame < clip.frames.Length && clip.frames[frame].triggerEvent && AnimationEventTriggered != null)
			{
				AnimationEventTriggered(this, clip, frame);
				if (id != mPlayId)
					return;
			}
		}
		if (loop)
		{
			while (mFrame >= count)
			{
				mFrame -= count;
				mTime -= count;
			}
		}
		else if (mTime + 0.0001f >= count)
		{
			mPlaying = false;
			if (AnimationCompleted != null)
				AnimationCompleted(this, clip);
		}
	}
}
