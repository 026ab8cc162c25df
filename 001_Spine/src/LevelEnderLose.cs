/*
 * Shows the lose screen, loaded once by Show, which does nothing while an instance exists. Start
 * waits a frame, plays the default clip, then plays LevelEnd_Lose after that clip's length.
 * OnDestroy clears the instance.
 */
using UnityEngine;
using System.Collections;

public class LevelEnderLose : GUIPage {
	public static LevelEnderLose mInstance;
	
	IEnumerator Start () {
		yield return new WaitForEndOfFrame();
		animation.Play();
		Invoke("WillPlayNext", animation.clip.length);
        }
	
	void WillPlayNext() {
		animation.Play("LevelEnd_Lose");
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		
		mInstance=null;
	}
	
	public static void Show() {
		if( mInstance== null)
			mInstance = (Instantiate(Resources.Load("Utilities/Prefabs/LevelEnd_Lose", typeof(GameObject))) as GameObject).GetComponent<LevelEnderLose>();
	}
}
