using UnityEngine;

/// <summary>
/// Handles management of a button. One of these is attached to each button.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour
{
	void Reload()
	{
		// Loads the currently loaded scene again, which restarts it.
		Application.LoadLevel(Application.loadedLevel);		
	}
}
