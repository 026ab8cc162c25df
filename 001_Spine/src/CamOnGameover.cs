/*
 * Moves the camera along x to the losing player's main tower over one second, starting from where
 * it was at Awake. It then disables itself, and OnDisable destroys the component.
 */
using UnityEngine;

public class CamOnGameover:MonoBehaviour {
    private Transform mTransform;

    private Vector3 mStartPos;
    private Vector3 mEndPos;

    private float mElapsed;

    void Awake() {
        mTransform=transform;
        mElapsed=Time.time;
        mStartPos=mTransform.position;

        mEndPos=mStartPos;
        mEndPos.x=TowerDefenseGameplay.mLoser.towerMain.transform.position.x;
    }

    private void OnDisable() {
        Destroy(this);
    }

    void Update() {
        // The divisor is the duration in seconds, so 0.5 s after Awake gives delta 0.5, which is
        // the midpoint of the pan.
        float delta=(Time.time-mElapsed)/1f;
        mTransform.position=Vector3.Lerp(mStartPos,mEndPos,delta);
        if(delta>=1)
            enabled=false;
    }
}
