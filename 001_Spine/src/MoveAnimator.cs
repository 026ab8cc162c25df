/*
 * Scrolls the object along x at mIncrementer units per second. It wraps to mTo whenever x drops
 * below mFrom. Start turns both bounds from offsets of the starting x into absolute values.
 */
using UnityEngine;

public class MoveAnimator:MonoBehaviour {
    public float mFrom;
    public float mTo;
    public float mIncrementer;

    private Transform mTransform;
    private Vector3 mPos;

    void Start() {
        mTransform=transform;
        mPos=mTransform.position;

        mFrom+=mPos.x;
        mTo+=mPos.x;
    }

    void Update() {
        mPos.x+=mIncrementer*Time.smoothDeltaTime;
        // Only the lower bound is checked. For example, with a start of x 0, mFrom −5, mTo 5 and
        // mIncrementer −1, x falls to below −5 and jumps to 5.
        if(mPos.x<mFrom)
            mPos.x=mTo;
        mTransform.position=mPos;
    }

    void OnDrawGizmosSelected() {
        // Once Start has run, From and To already hold the start position.
        Vector3 origin=mTransform==null?transform.position:new Vector3(0,mPos.y,mPos.z);
        Gizmos.DrawLine(origin+new Vector3(mFrom,0,0),origin+new Vector3(mTo,0,0));
    }
}
