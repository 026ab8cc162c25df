/*
 * Runs a character deploy button whose state decides its look and whether a release deploys.
 * Setting Idle is a check rather than a resting place: it tests cash, the deploy limit, time since
 * the last spawn and the required tower in that order, and falls into the first blocking state or
 * shows the enabled design. SetCharacter binds the character's handler and prices; wallet cash
 * events, tower spawn and level events, and Update's polling lead back to Idle, and a release in
 * Idle deploys, charges the price and starts refreshing.
 */
using UnityEngine;

public class Button_DeployCharacter : tkButton
{
    #region Temp Data
    public string mCharacterID;
    #endregion
    #region Enumeration
    public enum eState
    {
        Idle,
        Refreshing,
        NotEnoughCash,
        WillShow,
        MaxLimit,
        NoTowerSpawner,
        NoPlayerID,
    };
    #endregion
    #region Members
    public tk2dUIProgressBar mProgressBar;
    private Material mBGMaterial;
    private WalletController mWallet;
    private CharacterHandler mHandler;
    public tk2dTextMesh mMesh;
    public tk2dTextMesh mLevelMesh;
    private eState mState;
    private float mGenerationRate;
    private int mDeployValue;
    private bool mHasTowerSpawner;

    private Texture mShadowTex;
    private Texture mDisablerTex;
    private Material mDisableMat;
    private Material mEnableMat;
    private Renderer mAvatarRenderer;
    private Renderer mBGRenderer;
    private float mTime;
    #endregion
    #region Properties
    /// <summary>
    /// Several cases reassign state from inside the setter, so one assignment can end in a
    /// different state from the one given.
    /// </summary>
    public eState state
    {
        get { return mState; }
        set
        {
            this.mState = value;

            switch (value)
            {
                case eState.Refreshing:
                    this.mProgressBar.gameObject.SetActive(true);
                    SetDesignEnable(false);
                    break;

                case eState.Idle:
                    // Cash is tested first, so a button that is both unaffordable and at its limit
                    // shows NotEnoughCash.
                    if (mWallet.HasEnoughCash(mDeployValue) == false)
                    {
                        state = eState.NotEnoughCash;
                    }

                    else if (mHandler.deployLimit > 0 && mHandler.activeCount >= mHandler.deployLimit)
                    {
                        // A deployLimit of zero or less means no limit; e.g. limit 3 with 3 active
                        // is blocked.
                        state = eState.MaxLimit;
                    }
                    else if (Time.time - mHandler.lastSpawnedTime < mGenerationRate)
                    {
                        // Fewer than mGenerationRate seconds since the last spawn; Update fills
                        // the bar and retries Idle.
                        state = eState.Refreshing;
                    }
                    else if (mHasTowerSpawner == false)
                    {
                        state = Button_DeployCharacter.eState.NoTowerSpawner;
                    }
                    else
                    {
                        mProgressBar.gameObject.SetActive(false);
                        SetDesignEnable(true);
                        BlinkHighlight(Color.white, 1f, 20);
                    }
                    break;

                case eState.NotEnoughCash:
                    mProgressBar.gameObject.SetActive(false);
                    SetDesignEnable(false);
                    // Of the blocked states only this one stops the highlight blink.
                    BlinkStop();
                    break;

                case eState.MaxLimit:
                    mProgressBar.gameObject.SetActive(false);
                    SetDesignEnable(false);
                    break;

                case eState.NoTowerSpawner:
                    mProgressBar.gameObject.SetActive(false);
                    SetDesignEnable(false);
                    break;

                case eState.NoPlayerID:
                    mProgressBar.gameObject.SetActive(false);
                    SetDesignEnable(false);
                    break;
            }
        }
    }
    #endregion
    #region Methods
    protected override void Awake()
    {
        base.Awake();
        // mDisablerTex is an instance field starting null, so every button loads both textures in
        // its own Awake.
        if (mDisablerTex == null)
        {
            mDisablerTex = (Texture)Resources.Load("Utilities/Textures/disable", typeof(Texture));
            mShadowTex = (Texture)Resources.Load("Utilities/Textures/shadow", typeof(Texture));
        }

        mAvatarRenderer = base.transform.FindChild("ButtonGraphic/Avatar").gameObject.renderer;
        // The additive material is the disabled avatar look; mEnableMat keeps the renderer's own
        // material for the enabled look.
        mDisableMat = new Material(Shader.Find("Mobile/Particles/Additive"));
        mEnableMat = mAvatarRenderer.material;

        mBGRenderer = base.transform.FindChild("ButtonGraphic/BG").renderer;
        mBGMaterial = mBGRenderer.material;
        state = eState.NoPlayerID;
    }

    public void SetCharacter(CharacterItemData pItem)
    {
        // The wallet is bound and subscribed on the first call only; OnDestroy unsubscribes.
        if (mWallet == null)
        {
            mWallet = PlayerIngame.playerControl.wallet;
            mWallet.onChangedCash += OnChangeCash;
        }

        // Unsubscribing first stops repeated calls from adding the handler twice. Reading or
        // writing onSpawnTower goes through a getter that adds a spawner component if none exists.
        TowerSpawner.onSpawnTower -= OnTowerSpawned;

        string characterType = pItem.characterType;
        // An empty characterType marks an empty slot, handled by the else branch.
        if (characterType.Length > 0)
        {
            mCharacterID = characterType;
            mHandler = PlayerIngame.playerControl.GetHandler(pItem);
            mHandler.isEvolve = pItem.IsEvolved();
            mGenerationRate = mHandler.generationRate;
            mDeployValue = mHandler.deployValue;

            //design
            mMesh.text = mDeployValue + "S";
            mMesh.Commit();

            // Levels are shown one-based; e.g. level 0 reads LVL1.
            mLevelMesh.text = "LVL" + (pItem.level + 1);
            mLevelMesh.Commit();

            Texture tex = pItem.GetAvatar();
            // Both materials get the avatar so switching design keeps the picture.
            this.mAvatarRenderer.material.mainTexture = tex;
            mDisableMat.mainTexture = tex;
            mEnableMat.mainTexture = tex;
            this.mAvatarRenderer.gameObject.SetActive(true);

            string id = mHandler.data.towerSpawner;
            // A required spawner is met only if the player's main tower has that id; otherwise
            // OnTowerSpawned waits for a matching tower.
            if (id != null && id.Length > 0)
            {
                TowerSpawner.onSpawnTower += OnTowerSpawned;
                if (mHandler.data.towerSpawner == ((TowerData)TowerManager.playerMainTower.data).id)
                    mHasTowerSpawner = true;
                else
                    mHasTowerSpawner = false;
            }
            else
            {
                mHasTowerSpawner = true;
            }
            state = eState.Idle;
        }
        else
        {
            this.mAvatarRenderer.gameObject.SetActive(false);
            mMesh.text = string.Empty;
            mMesh.Commit();

            mLevelMesh.text = string.Empty;
            mLevelMesh.Commit();

            this.mDisableMat.mainTexture = null;
            state = eState.NoPlayerID;
        }
    }

    /// <summary>
    /// Swaps the avatar material and the background texture between enabled and disabled looks,
    /// reassigning mBGMaterial after changing it, and hides the cost and level texts when disabled.
    /// </summary>
    private void SetDesignEnable(bool pIsEnable)
    {
        this.mAvatarRenderer.material = pIsEnable ? mEnableMat : mDisableMat;
        mBGMaterial.SetTexture("_MainTex", pIsEnable ? mShadowTex : mDisablerTex);
        this.mBGRenderer.material = mBGMaterial;

        mMesh.gameObject.SetActive(pIsEnable);
        mLevelMesh.gameObject.SetActive(pIsEnable);
    }

    private void OnTowerSpawned(Tower pTower)
    {
        // Only buttons still waiting for their tower react to a new spawn, whatever else blocks them.
        if (mHasTowerSpawner == false)
        {
            // On a tower with the required id it stops watching spawns and waits for that tower's
            // LevelChanged state.
            if (mHandler.data.towerSpawner == ((TowerData)pTower.data).id)
            {
                TowerSpawner.onSpawnTower -= OnTowerSpawned;
                pTower.leveling.onStateChanged += OnTowerSpawnedEx;
            }
        }
    }

    private void OnTowerSpawnedEx(Leveling pLevel, Leveling.eState pState)
    {
        // Other leveling states are ignored, leaving the button blocked until a level change.
        if (pState == Leveling.eState.LevelChanged)
        {
            pLevel.onStateChanged -= OnTowerSpawnedEx;
            mHasTowerSpawner = true;
            state = eState.Idle;

            // Removing that tower blocks deploying again, until another one of its type is built.
            pLevel.owner.spawning.onUnspawn += (Spawning spawning, Vector3 location) =>
            {
                mHasTowerSpawner = false;
                state = eState.NoTowerSpawner;
                // Removing before adding keeps at most one subscription from this handler.
                TowerSpawner.onSpawnTower -= OnTowerSpawned;
                TowerSpawner.onSpawnTower += OnTowerSpawned;
            };
        }
    }

    private void OnChangeCash(int pNewCash)
    {
        // Only NotEnoughCash and Idle react to cash; other states test cash when they next return
        // to Idle.
        if (mState == eState.NotEnoughCash)
        {
            if (mWallet.HasEnoughCash(mDeployValue))
            {
                state = eState.Idle;
            }
        }
        else if (mState == eState.Idle)
        {
            if (mWallet.HasEnoughCash(mDeployValue) == false)
            {
                state = eState.NotEnoughCash;
            }
        }
    }

    override protected void OnDestroy()
    {
        base.OnDestroy();
        // The button's own textures are let go with it; the other buttons keep theirs.
        if (mDisablerTex != null)
        {
            mDisablerTex = null;
            mShadowTex = null;
        }

        if (mWallet != null)
        {
            mWallet.onChangedCash -= OnChangeCash;
        }

        // The spawn event is static; reading it makes a spawner, so it is left only while one lives.
        if (FindObjectOfType(typeof(TowerSpawner)) != null)
        {
            TowerSpawner.onSpawnTower -= OnTowerSpawned;
        }
    }

    public override void OnPush()
    {
        base.OnPush();

        // Pushing stops the highlight blink started when the button became ready.
        if (IsBlinking())
        {
            BlinkStop();
        }
    }

    public override void OnRelase()
    {
        // Outside Idle a release is ignored entirely, including the base handling.
        if (enabled == true && mState == eState.Idle)
        {
            base.OnRelase();

            mHandler.DeployCharacter();
            state = eState.Refreshing;

            // Charged after switching to Refreshing, which OnChangeCash ignores.
            mWallet.cash -= mDeployValue;
        }
    }

    private void Update()
    {
        if (mState == eState.Refreshing)
        {
            // Progress as a fraction of the generation rate; e.g. 2 s after the last spawn with a
            // rate of 4 gives 0.5, and from 1.0 the button rechecks Idle.
            mTime = (Time.time - mHandler.lastSpawnedTime) / mGenerationRate;
            mProgressBar.Value = Mathf.Lerp(0.0f, 1.0f, mTime);
            if (mTime >= 1.0f)
            {
                state = eState.Idle;
            }

        }
        else if (mState == eState.MaxLimit)
        {
            // Polled every frame; e.g. with limit 3, dropping to 2 active rechecks Idle, which may
            // still settle on another blocked state.
            if (mHandler.activeCount < mHandler.deployLimit)
            {
                state = eState.Idle;
            }
        }
    }
    #endregion
}
