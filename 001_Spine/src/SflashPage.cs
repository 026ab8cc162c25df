/*
 * Splash page animations. Starting from Awake, the hop animation plays every 4 seconds after a
 * 6-second delay. Explode plays the camera effect. StartGridFade enables the colour updater and
 * calls its UpdateColor every 0.05 s until StopGridFade clears mIsAnimating.
 */
using UnityEngine;
using System.Collections;

public class SflashPage:GUIPage {
    public UpdateTKColor mColorUpdater;
    
    private bool mIsAnimating;

    public Animation mCameraEffect;
    public Animation mHop;

    protected override void Awake() {
        base.Awake();

        InvokeRepeating("Hop", 6f, 4f);
    }
    public void Explode() {
        mCameraEffect.Play();
    }

    public void Hop() {
        mHop.Play();
    }

    public void StartGridFade() {
        mColorUpdater.gameObject.SetActive(true);
        mIsAnimating=true;
        StartCoroutine(UpdateColor());
    }

    public void StopGridFade() {
        mIsAnimating=false;
        StopCoroutine("UpdateColor");
    }

    IEnumerator UpdateColor() {
        // After StopGridFade clears the flag, the loop exits at its next check, up to 0.05 s
        // later.
        while(mIsAnimating) {
            mColorUpdater.UpdateColor();
            yield return new WaitForSeconds(0.05f);
        }
    }
}
