/*
 * Shows one character in the dictionary and loops its "Attacking" clip. ChangeData swaps in
 * another character's animation library after a short wait, resets the sprite to frame 0 and
 * restarts the clip. OnEnable also restarts it.
 */
using UnityEngine;
using System.Collections;

public class DictionaryCharacter:MonoBehaviour {
    private tk2dSpriteAnimator mAnimator;
    private tk2dSpriteAnimationClip mAttacking;
    private tk2dSpriteAnimationClip mMoving;
    private tk2dSprite mSprite;

    public CharacterData data; //Bind only: Described Character

    public void ChangeData(string pCharID, bool pIsEvo=false) {        
        StartCoroutine(_ChangeData(pCharID,pIsEvo));
    }

    private IEnumerator _ChangeData(string pCharID, bool pIsEvo) {
        if(mAnimator==null){
            mAnimator=GetComponent<tk2dSpriteAnimator>();
        }
        // Waits Time.smoothDeltaTime seconds before swapping the library.
        yield return new WaitForSeconds(Time.smoothDeltaTime);
        mAnimator.Library=CharacterData.GetAnimationData(pCharID,pIsEvo);
        mAnimator.Sprite.SetSprite(0);
        Play();
    }

    private void Play() {
        if(mAnimator==null)
            mAnimator=GetComponent<tk2dSpriteAnimator>();
        
        mAttacking=mAnimator.GetClipByName("Attacking");
        // Starts the clip from time 0 with an override rate of 5 frames per second.
        mAnimator.Play(mAttacking,0,5);
        // Replaying the clip when it completes makes it loop; this assignment replaces any earlier
        // completion handler.
        mAnimator.AnimationCompleted=(arg1,arg2)=>{
            mAnimator.Play(mAttacking,0,5);
        };
    }

    private void OnEnable() {
        Play();
    }
    private void OnDisable() {
    }
}
