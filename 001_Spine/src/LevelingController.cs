/*
 * Shows one floating upgrade panel for a single tower's Leveling at a time. ShowControls
 * instantiates the panel from a prefab on first use, and Show places it above the tower,
 * subscribes to that tower's state changes and fills in its level and price. The Leveling state
 * drives the panel: Idle shows the upgrade and delete buttons, while Leveling hides them and
 * enables Update to fill the build bar. HideController hides it again.
 */
using UnityEngine;

public class LevelingController : MonoBehaviour
{
    #region Members
    /// <summary>
    /// Single shared panel, created lazily in ShowControls.
    /// </summary>
    private static LevelingController mController;
    private Leveling mLeveling;
    public tk2dUIProgressBar mProgressbar;
    public tkButton mUpgradeSimple;
    public tkButton mDeleteTower;
    public tk2dTextMesh mLevel;
    public tk2dTextMesh mUpgradeAmountSimple;
    private Transform mTransform;
    private Leveling.eState mState;
    #endregion
    #region Properties
    private Leveling.eState state
    {
        get { return mState; }
        set
        {
            mState = value;

            switch (value)
            {
                case Leveling.eState.Idle:
                    this.mUpgradeSimple.gameObject.SetActive(true);
                    this.mDeleteTower.gameObject.SetActive(true);
                    this.mProgressbar.gameObject.SetActive(false);
                    // Disabling the component stops Update, so the bar is only computed while
                    // leveling.
                    this.enabled = false;
                    break;

                case Leveling.eState.Leveling:
                    this.mUpgradeSimple.gameObject.SetActive(false);
                    this.mDeleteTower.gameObject.SetActive(false);
                    this.mProgressbar.gameObject.SetActive(true);
                    this.enabled = true;
                    break;

                // LevelChanged is transient: it immediately falls back to Idle so the buttons
                // reappear once a level finishes, with the new level's texts.
                case Leveling.eState.LevelChanged:
                    state = Leveling.eState.Idle;
                    UpgradeTexts();
                    break;
            }
        }
    }
    #endregion
    #region Methods
    public static void ShowControls(Leveling pLeveling)
    {
        if (mController == null)
        {
            GameObject controller = (GameObject)GameObject.Instantiate(Resources.Load("Utilities/Prefabs/LevelingController", typeof(GameObject)));
            mController = controller.GetComponent<LevelingController>();
        }

        mController.Show(pLeveling);
    }

    /// <summary>
    /// Requires a shown panel: mController and mLeveling are set only through ShowControls.
    /// </summary>
    public static void HideController()
    {
        mController.Hide();
    }

    private void Awake()
    {
        mTransform = base.transform;

        // The handlers read mLeveling at click time, so they act on the tower currently shown.
        mUpgradeSimple.onClick = (v) => { if (mLeveling.IsOk2Level()) mLeveling.LevelUp(1); };
        mDeleteTower.onClick = (v) => { mLeveling.owner.spawning.Unspawn(); };
    }

    private void OnChangedState(Leveling pLevel, Leveling.eState pState)
    {
        state = pState;
    }

    private void Show(Leveling pLeveling)
    {
        // Moves and resubscribes only for a different tower; the same tower just refreshes state
        // and texts.
        if (mLeveling != pLeveling)
        {
            Vector3 pos = mTransform.position;
            pos.x = pLeveling.transform.position.x;
            // The panel sits at the tower's x and 0.2 units above the top of its renderer bounds.
            pos.y = pLeveling.renderer.bounds.max.y + 0.2f;
            mTransform.position = pos;

            if (mLeveling != null)
                mLeveling.onStateChanged -= OnChangedState;

            pLeveling.onStateChanged += OnChangedState;
        }
        mLeveling = pLeveling;
        // Applying the current state makes the panel match a level-up already in progress.
        state = pLeveling.status;


        gameObject.SetActive(true);

        UpgradeTexts();
    }

    private void UpgradeTexts()
    {
        // At max level the cost is blanked and the level reads MAX.
        if (mLeveling.IsMax() == false)
        {
            mLevel.text = mLeveling.level + "";
            mUpgradeAmountSimple.text = mLeveling.nextData.requiredCash + "";
        }
        else
        {
            mUpgradeAmountSimple.text = string.Empty;
            mLevel.text = "MAX";
        }
        mUpgradeAmountSimple.Commit();
        mLevel.Commit();
    }

    private void Hide()
    {
        gameObject.SetActive(false);

        // Unsubscribes so a hidden panel no longer reacts to that tower's state changes, and
        // forgets the tower so showing it again subscribes anew.
        mLeveling.onStateChanged -= OnChangedState;
        mLeveling = null;
    }

    private void Update()
    {
        // Fraction for the bar; e.g. 3 elapsed of a 10 build time gives 0.3.
        mProgressbar.Value = mLeveling.LevelUpElapsed() / mLeveling.currentData.buildTime;
    }
    #endregion
}
