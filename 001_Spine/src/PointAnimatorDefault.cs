/*
 * Flies a points popup from the unit's on-screen position to the score counter over 0.7 seconds.
 * It then raises the score animation and the player's cash by the points and destroys itself. The
 * score animator and both cameras are static and are looked up by the first instance.
 */
using UnityEngine;

public class PointAnimatorDefault : PointAnimator {
	public PointAnimatorDefault() { }
	
	private float mElapsed;
	private Transform mTransform;
	private Vector3 mStartPos;
	private Vector3 mEndPos;
	private int mPoints;
	public tk2dTextMesh mText;
	private static CountAnimator mScoreAnimator;
	private static Camera mCam;
	private static Camera mMainCam;
	
	public override void Initialize(PointCounter pCounter) {
		base.Initialize(pCounter);
		
		mTransform = transform;
		mPoints = pCounter.points;
		
		if(mScoreAnimator == null) {
			mScoreAnimator = ((ControlledPlayer)PlayerIngame.playerControl).mScoreAnimator;
			mCam = tk2dUIManager.Instance.UICamera;
			
			mMainCam = GameObject.Find("MainCamera").camera;
		}
		
		mEndPos = mScoreAnimator.transform.position;
	}
	
	public override void OnDestroy() {
		base.OnDestroy();
	}
	
	protected override void Start() {
		base.Start();
		
		mElapsed = Time.time;
		
		// Goes through screen coordinates to map the unit's position, seen by the main camera,
		// into the UI camera's world space.
		mStartPos = mCam.ScreenToWorldPoint(mMainCam.WorldToScreenPoint(mCounter.transform.position));
		
		mText.text = mPoints + string.Empty;
		mText.Commit();
	}
	
	public override void OnEnd() {
		mScoreAnimator.StartCounter(mScoreAnimator.targetValue, mScoreAnimator.targetValue + mPoints);
		
		PlayerIngame.playerControl.wallet.cash += mPoints;
		
		base.OnEnd();
	}
	
	private void Update() {
		// Example: 0.35 s after Start, delta is 0.5 and the popup is halfway. Vector3.Lerp clamps
		// once delta passes 1.
		float delta = (Time.time - mElapsed) / 0.7f;
		
		mTransform.position = Vector3.Lerp(mStartPos, mEndPos, delta);
		
		if(delta >= 1) {
			OnEnd();
		}
	}
}
