/*
 * Places a new player tower by touch drag through one component added to the UI manager object.
 * BeginSpawn stores a callback, creates the tower at x -1000 and enables Update; a touch begin
 * moves to WaitingToEnd, dragging moves the tower and tints it red while it overlaps a listed
 * tower, and lifting the finger starts Aligning. Aligning cancels on overlap, destroying the
 * tower, or slides it to the reference height over 0.2 seconds and finishes in idle, which
 * initializes the tower, calls LevelUp(0), opens its upgrade panel and notifies mEvent and
 * onSpawnTower. The camera panner is off while the component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerSpawner : MonoBehaviour
{
    #region Enumerators
    public enum eState
    {
        idle,
        WaitingToStart,//when touch BEGIN
        WaitingToEnd,//when MOVE
        Aligning,//when END, move it aligned
        Started,
        Ended,
        Cancelled
    }

    private enum eTowerColor
    {
        Clear,
        Red
    }
    #endregion
    #region Delegates&Events
    #endregion
    #region Members
    private CameraPanner mPanner;
    /// <summary>
    /// The one spawner, added on first use by the onSpawnTower getter or BeginSpawn and cleared in
    /// OnDestroy.
    /// </summary>
    private static TowerSpawner mSpawner;
    private TowerSpawner.eState mState;
    private Renderer mTowerRenderer;
    private Transform mTowerTransform;
    private Material mOldMaterial;
    /// <summary>
    /// Static and shared; Begin gives it each new tower's texture.
    /// </summary>
    private static Material mRedMaterial;
    private Tower mTower;
    private TowerData mTowerData;
    private float mTowerWidth;
    private Camera mCam;
    /// <summary>
    /// Caller's callback from BeginSpawn; it receives Started, Ended or Cancelled.
    /// </summary>
    private System.Action<eState> mEvent;
    private float mElapsed;

    private float mStartY;
    private float mEndY;

    private List<Tower> mTowersAI;
    private List<Tower> mTowersPlayer;

    private static System.Action<Tower> mOnSpawner;
    private eTowerColor mTowerColor;
    #endregion
    #region Properties
    /// <summary>
    /// The getter adds the spawner component if missing, so even reading, subscribing or
    /// unsubscribing creates one.
    /// </summary>
    public static System.Action<Tower> onSpawnTower
    {
        get
        {
            if (mSpawner == null)
            {
                mSpawner = tk2dUIManager.Instance.gameObject.AddComponent<TowerSpawner>();
            }
            return mOnSpawner;
        }
        set
        {
            mOnSpawner = value;
        }
    }

    private eTowerColor towerColor
    {
        get
        {
            return mTowerColor;
        }
        set
        {
            // Materials change only on an actual colour change.
            if (mTowerColor != value)
            {
                mTowerColor = value;
                switch (value)
                {
                    case eTowerColor.Clear:
                        mTowerRenderer.material = mOldMaterial;
                        break;
                    default:
                        mTowerRenderer.material = mRedMaterial;
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Every assignment runs its case, even a repeated one; Aligning can chain into Cancelled.
    /// </summary>
    public TowerSpawner.eState state
    {
        get { return mState; }
        set
        {
            mState = value;

            switch (value)
            {
                case TowerSpawner.eState.WaitingToStart:
                    this.enabled = true;

                    break;

                case TowerSpawner.eState.WaitingToEnd:
                    // Entering WaitingToEnd, on touch begin, is reported to the caller as Started.
                    if (mEvent != null)
                        mEvent(TowerSpawner.eState.Started);
                    break;

                case TowerSpawner.eState.idle:
                    this.enabled = false;
                    mState = TowerSpawner.eState.idle;

                    // Reaching idle completes placement: the tower is initialized for the player
                    // only after it has been positioned.
                    mTower.Initialize(PlayerIngame.playerControl, mTowerData);//initialize after the tower data.

                    // A built tower leaves the lists and the scene when it is removed or destroyed.
                    Tower lTower = mTower;
                    // The local copy keeps this handler tied to its own tower after mTower moves
                    // on to a later spawn.
                    lTower.spawning.onUnspawn += delegate { TowerManager.RemoveTower(lTower); Destroy(lTower.gameObject); };

                    mTower.leveling.LevelUp(0);
                    LevelingController.ShowControls(mTower.leveling);

                    if (mEvent != null)
                        mEvent(TowerSpawner.eState.Ended);

                    // Listeners such as deploy buttons get the tower after it is initialized and
                    // its panel shown.
                    if (onSpawnTower != null)
                        onSpawnTower(mTower);

                    break;

                case TowerSpawner.eState.Aligning:
                    // Overlap is rechecked on release; a free spot records start time and height
                    // for the slide in Update.
                    if (IsCollideToOtherTower() == false)
                    {
                        mElapsed = Time.time;
                        mStartY = mTowerTransform.position.y;
                    }
                    else
                        state = TowerSpawner.eState.Cancelled;
                    break;

                case TowerSpawner.eState.Cancelled:
                    if (mTower != null)
                    {
                        Destroy(mTower.gameObject);
                        mTowerTransform = null;
                    }

                    if (mEvent != null)
                        mEvent(TowerSpawner.eState.Cancelled);

                    // Disabling also turns the camera panner back on through OnDisable.
                    this.enabled = false;
                    break;
            }
        }
    }
    #endregion
    #region Methods
    private void Awake()
    {
        mPanner = (CameraPanner)FindObjectOfType(typeof(CameraPanner));
        mCam = mPanner.camera;
        mEndY = Tower.referencePosition.y;
        // Starts disabled so Update runs only while a spawn is in progress.
        this.enabled = false;

        if (mRedMaterial == null)
        {
            mRedMaterial = new Material(Shader.Find("Transparent/VertexLit"));
            mRedMaterial.SetColor("_Emission", Color.red);
        }
    }

    private void OnEnable()
    {
        // The panner is off while placing, so dragging does not also drive it.
        mPanner.enabled = false;
    }

    private void OnDisable()
    {
        mPanner.enabled = true;
    }

    private void OnDestroy()
    {
        // Clears the static instance and all subscribers; a later access builds a fresh spawner
        // with no listeners.
        mSpawner = null;
        mOnSpawner = null;
        Destroy(mRedMaterial);
    }

    /// <summary>
    /// Tests the dragged tower's renderer bounds against every player and AI tower; the two lists
    /// are fetched once and held by reference.
    /// </summary>
    private bool IsCollideToOtherTower()
    {
        if (mTowersAI == null)
        {
            mTowersAI = PlayerIngame.playerAI.towers;
            mTowersPlayer = PlayerIngame.playerControl.towers;
        }

        //calculate the bound
        Bounds targetBound = mTowerTransform.renderer.bounds;

        foreach (Tower tower in mTowersPlayer)
        {
            if (tower.IsIntersect(targetBound))
                return true;
        }

        foreach (Tower tower in mTowersAI)
        {
            if (tower.IsIntersect(targetBound))
                return true;
        }

        return false;
    }

    private void Begin(TowerData pData)
    {
        // Created at x -1000 and moved only once a drag begins.
        GameObject tower = Tower.SetupTower(PlayerIngame.playerControl, new Vector3(-1000f, 0f, 0), pData);
        mTowerData = pData;
        mTowerTransform = tower.transform;
        mTowerRenderer = mTowerTransform.renderer;

        // The tower's shared material is kept to restore the Clear tint.
        mOldMaterial = mTowerRenderer.sharedMaterial;
        // A new tower starts untinted, whatever colour the last spawn was left with.
        mTowerColor = eTowerColor.Clear;

        // The red material takes the tower's texture so the tint keeps its picture.
        mRedMaterial.mainTexture = mOldMaterial.mainTexture;

        mTower = mTowerTransform.GetComponent<Tower>();

        state = TowerSpawner.eState.WaitingToStart;
    }

    public static void BeginSpawn(TowerData pTowerData, System.Action<TowerSpawner.eState> pEvent)
    {
        if (mSpawner == null)
        {
            mSpawner = tk2dUIManager.Instance.gameObject.AddComponent<TowerSpawner>();
        }

        // Each call replaces the previous callback.
        mSpawner.mEvent = pEvent;

        mSpawner.Begin(pTowerData);
    }

    /// <summary>
    /// Requires an existing spawner; an idle spawner is left alone, any other state is cancelled.
    /// </summary>
    public static void CancelSpawn()
    {
        if (mSpawner.state != eState.idle)
            mSpawner.state = eState.Cancelled;
    }

    private void Update()
    {
        // Aligning runs without touches because the slide continues after the finger lifts; the
        // other states need one.
        if (Input.touchCount > 0 || mState == eState.Aligning)
        {
            switch (mState)
            {
                case eState.WaitingToStart:

                    if (Input.touches[0].phase == TouchPhase.Began)
                    {
                        state = eState.WaitingToEnd;
                    }
                    break;

                case eState.WaitingToEnd:
                    if (Input.touches[0].phase == TouchPhase.Moved)
                    {
                        // Follows the mouse position while the first touch moves; z is set to 0.
                        Vector3 pos = mCam.ScreenToWorldPoint(Input.mousePosition);
                        pos.z = 0;
                        mTowerTransform.position = pos;

                        if (IsCollideToOtherTower() == false)
                        {
                            towerColor = eTowerColor.Clear;
                        }
                        else
                        {
                            towerColor = eTowerColor.Red;
                        }
                    }
                    else if (Input.touches[0].phase == TouchPhase.Ended)
                    {
                        state = eState.Aligning;
                    }
                    break;

                case eState.Aligning:

                    // E.g. 0.1 s into the slide gives factor 0.5, halfway from drop height to
                    // mEndY; Lerp clamps, so the tower lands exactly at mEndY.
                    float factor = (Time.time - mElapsed) / 0.2f;

                    Vector3 slidePos = mTowerTransform.position;
                    slidePos.y = Mathf.Lerp(mStartY, mEndY, factor);
                    mTowerTransform.position = slidePos;

                    if (factor >= 1)
                    {
                        state = eState.idle;
                    }

                    break;
            }
        }
    }
    #endregion
}
