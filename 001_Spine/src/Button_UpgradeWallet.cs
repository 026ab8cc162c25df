/*
 * Runs a wallet upgrade button as a state machine whose setter swaps sprites, the price text and a
 * progress bar. Nothing is bound until the game start event hands it the player's wallet, shows
 * the next upgrade's price and sets Idle. A release in Idle or Blink raises the wallet level, then
 * starts the cooldown coroutine or, at the top level, shows MAX. The cooldown fills the bar, waits
 * in NotEnoughCash until the upgrade is affordable, then blinks; cash events meanwhile move
 * between Idle, Blink and NotEnoughCash.
 */
using UnityEngine;
using System.Collections;

public class Button_UpgradeWallet : tkButton
{
    #region Enumeration
    public enum eState
    {
        Idle,
        NotEnoughCash,
        Cooldown,
        Blink,
    };
    #endregion
    #region Members
    private tk2dTextMesh mText;
    private WalletController mWallet;
    private eState mState;

    public tk2dUIProgressBar mProgressBar;
    #endregion
    #region Properties
    /// <summary>
    /// Each set of Cooldown or Blink starts a new coroutine.
    /// </summary>
    private eState state
    {
        get { return mState; }
        set
        {
            this.mState = value;

            switch (value)
            {
                case eState.Idle:
                    mText.gameObject.SetActive(true);
                    spriteHandler.SetSprite("WalletButton1");
                    mProgressBar.gameObject.SetActive(false);
                    break;

                case eState.NotEnoughCash:
                    spriteHandler.SetSprite("WalletButton3");
                    mProgressBar.gameObject.SetActive(false);
                    break;

                case eState.Cooldown:
                    mText.gameObject.SetActive(false);
                    mProgressBar.gameObject.SetActive(true);
                    spriteHandler.SetSprite("WalletButton3");
                    StartCoroutine(ReadyFromCooldown());

                    break;

                case eState.Blink:
                    mText.gameObject.SetActive(true);
                    mProgressBar.gameObject.SetActive(false);
                    StartCoroutine(Blink());
                    break;
            }
        }
    }
    #endregion
    #region Methods
    /// <summary>
    /// Bar progress is elapsed time over mWallet.cooldownRate; e.g. 1.5 s of a 3 s rate shows 0.5.
    /// Afterwards cash is rechecked every second until the upgrade cost is affordable.
    /// </summary>
    IEnumerator ReadyFromCooldown()
    {
        float elapsed = Time.time;
        float time = 0;

        do
        {
            yield return new WaitForEndOfFrame();
            time = (Time.time - elapsed) / mWallet.cooldownRate;
            mProgressBar.Value = time;

        } while (time < 1.0f);

        if (mWallet.HasEnoughCash(mWallet.upgradeCost) == false)
        {
            state = eState.NotEnoughCash;
            while (mWallet.HasEnoughCash(mWallet.upgradeCost) == false)
            {
                yield return new WaitForSeconds(1.0f);
            }
        }

        // Below max level the button blinks to mark the next upgrade as available.
        if (mWallet.IsMaxLevel() == false)
        {
            state = eState.Blink;
        }
        else
        {
            state = eState.Idle;
        }
    }

    /// <summary>
    /// Alternates sprites every half second and stops after the wait in which mState leaves Blink.
    /// </summary>
    IEnumerator Blink()
    {
        float elapsed = Time.time;
        bool normal = true;

        do
        {
            normal = !normal;
            spriteHandler.SetSprite(normal ? "WalletButton1" : "WalletButton3");
            yield return new WaitForSeconds(0.5f);

        } while (mState == eState.Blink);
    }

    protected override void Awake()
    {
        base.Awake();
        // mWallet and mText stay unset until the game start event runs OnGameStart.
        TowerDefenseGameplay.onGameStart += this.OnGameStart;
    }

    private void OnGameStart()
    {
        if (mWallet == null)
        {
            mWallet = PlayerIngame.playerControl.wallet;
            mText = GetComponentInChildren<tk2dTextMesh>();
            mText.text = mWallet.nextWalletUpgradeData.cashAmount + "$";
            mText.Commit();

            mWallet.onChangedCash += OnChangedCash;
            state = eState.Idle;
        }
    }

    private void OnChangedCash(int pNewCash)
    {
        // Cooldown ignores cash changes; its coroutine checks affordability when it ends.
        if (this.mState == eState.Idle || this.mState == eState.Blink)
        {
            if (mWallet.HasEnoughCash(mWallet.upgradeCost) == false)
            {
                state = eState.NotEnoughCash;
            }
        }
        else if (mState == eState.NotEnoughCash)
        {
            if (mWallet.HasEnoughCash(mWallet.upgradeCost) == true)
            {
                state = eState.Idle;
            }
        }
    }

    override protected void OnDestroy()
    {
        base.OnDestroy();
        if (mWallet != null)
        {
            mWallet.onChangedCash -= OnChangedCash;
        }
    }

    public override void OnRelase()
    {
        base.OnRelase();

        // Releases in Cooldown or NotEnoughCash do nothing.
        if (state == eState.Idle || state == eState.Blink)
        {
            if (mWallet.IsMaxLevel() == false)
            {
                // The level is raised before rechecking IsMaxLevel; e.g. one level below max, this
                // release reaches max and the text reads MAX.
                mWallet.level++;

                if (mWallet.IsMaxLevel() == false)
                {
                    state = eState.Cooldown;
                    // Price of the next upgrade, now that the level has risen.
                    mText.text = mWallet.nextWalletUpgradeData.cashAmount + "$";
                }
                else
                {
                    this.StopCoroutine("Blink");

                    state = eState.Idle;
                    mText.text = "MAX";
                }

                mText.Commit();
            }
        }
    }
    #endregion
}
