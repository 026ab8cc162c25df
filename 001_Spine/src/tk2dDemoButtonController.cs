using UnityEngine;

/// <summary>
/// Handles management of a button. One of these is attached to each button.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour
{
	/// <summary>
	/// Speed is applied per second of frame time, so the spin rate does not depend on frame rate.
	/// </summary>
	private float spinSpeed = 0;
	
	void Update()
	{
		transform.RotateAround(Vector3.up, spinSpeed * Time.deltaTime);
	}
	
	/// <summary>
	/// Opposite signs spin in opposite directions; zero holds the button still.
	/// </summary>
	void SpinLeft() { spinSpeed = 4.0f; }
	void SpinRight() { spinSpeed = -4.0f; }
	void StopSpinning() { spinSpeed = 0; }
}
