using UnityEngine;

/// <summary>
/// One sound effect on its host object, played at a random pitch between mMinPitch and mMaxPitch.
/// Made by SoundManager.AddSFX.
/// </summary>
public class SFXPlayer : MonoBehaviour
{
	public AudioClip mClip;
	public float mMinPitch = 1;
	public float mMaxPitch = 1;
	private AudioSource mSource;
	
	void Awake()
	{
		// Its own source, since a host can carry several players.
		mSource = gameObject.AddComponent<AudioSource>();
	}
	
	public void Play()
	{
		mSource.pitch = Random.Range(mMinPitch, mMaxPitch);
		// Overlaps a sound still playing instead of cutting it off.
		mSource.PlayOneShot(mClip);
	}
}
