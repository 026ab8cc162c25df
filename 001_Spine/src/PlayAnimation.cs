/*
 * Plays the object's default animation mPlayAfter seconds after Start, or whenever Play is called.
 */
using UnityEngine;

public class PlayAnimation : MonoBehaviour {
	public float mPlayAfter = 1;
	void Start()
	{
		Invoke("Play",mPlayAfter);
	}
	
	public void Play()
	{
		animation.Play();
	}
}
