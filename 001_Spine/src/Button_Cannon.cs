/*
 * Drives a cannon fire button from the cannon's cooldown: each cooldown change fills the progress
 * bar, and a full cooldown hides the bar and starts a blinking sprite coroutine, also at Awake if
 * the cannon is already ready. Releasing the button fires the cannon, switches back to
 * regenerating, stops the blink and shows the bar again.
 */
using UnityEngine;
using System.Collections;

public class Button_Cannon : tkButton
{

    public enum eStatus
    {
        REGENERATE,
        STANDBY,
        BLINK,
    }

    public tk2dUIProgressBar mProgressBar;
    private float mElapsed;
    private eStatus mStatus;
    protected override void Awake()
    {
        base.Awake();

        Cannon.onCooldownChanged += (val) =>
        {
            mProgressBar.Value = val;
            if (val >= 1.0f)
                OnRegenerate();
        };

        if (Cannon.isReady == true)
            OnRegenerate();
    }

    public override void OnRelase()
    {
        base.OnRelase();

        // mStatus starts at REGENERATE, the enum's default, so a release fires only after
        // OnRegenerate has run.
        if (mStatus != eStatus.REGENERATE)
        {
            mElapsed = Time.time;
            Cannon.Fire();

            mStatus = eStatus.REGENERATE;
            StopCoroutine("Blink");
            spriteHandler.SetSprite("LaserButton1");
            mProgressBar.gameObject.SetActive(true);
        }
    }

    private void OnRegenerate()
    {
        mProgressBar.gameObject.SetActive(false);
        if (mStatus != eStatus.BLINK)
        {
            mStatus = eStatus.BLINK;
            StartCoroutine(Blink());
        }
    }

    IEnumerator Blink()
    {
        float elapsed = Time.time;
        bool normal = true;

        do
        {
            normal = !normal;
            spriteHandler.SetSprite(normal ? "LaserButton1" : "LaserButton2png");
            yield return new WaitForSeconds(0.5f);

        } while (mStatus == eStatus.BLINK);
    }
}
