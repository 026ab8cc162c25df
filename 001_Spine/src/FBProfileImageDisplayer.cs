using FBScoreSystem;

using UnityEngine;

/// <summary>
/// Has no behaviour of its own yet.
/// </summary>
public class FBProfileImageDisplayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
