/*
 * A MonoBehaviour whose Start method is empty, so it adds no behaviour.
 */
using UnityEngine;

public class LevelingControls : MonoBehaviour {
	void Start () 
	{
	}
}
