/*
 * Gives static access to both players' tower lists and main towers through PlayerIngame and raises
 * events on adding or removing a tower. The first AddTower runs Init, which in a building game
 * adds a TowerManager to the UI manager object and raycasts on every UI press against the Default
 * layer to show a tower's upgrade panel or hide it. Destroying that component clears the init
 * flag, so the next AddTower runs Init again.
 */
using UnityEngine;
using System.Collections.Generic;


public class TowerManager : MonoBehaviour
{

    #region Delegations
    #endregion
    #region Events
    /// <summary>
    /// The bool is true for player towers, the inverse of AddTower's pOpponentTower.
    /// </summary>
    public static System.Action<Tower, bool> onTowerAdded = null;
    public static System.Action<Tower> onTowerRemoved = null;
    #endregion
    #region Members
    private static bool mIsInit = false;
    private static bool mBarShowed = false;
    #endregion
    #region Properties
    public static List<Tower> playerTowers
    {
        get { return PlayerIngame.playerControl.towers; }
    }
    public static List<Tower> opponentTowers
    {
        get { return PlayerIngame.playerAI.towers; }
    }

    public static Tower playerMainTower
    {
        get { return PlayerIngame.playerControl.towerMain; }
    }

    public static Tower opponentMainTower
    {
        get { return PlayerIngame.playerAI.towerMain; }
    }
    #endregion
    #region Method
    private void OnDestroy()
    {
        mIsInit = false;
    }

    public static void AddTower(Tower pTower, bool pOpponentTower = false)
    {
        if (mIsInit == false)
            Init();

        if (pOpponentTower)
            opponentTowers.Add(pTower);
        else
            playerTowers.Add(pTower);

        if (onTowerAdded != null)
            onTowerAdded(pTower, !pOpponentTower);
    }

    public static void RemoveTower(Tower pTower)
    {
        // Listeners hear of the removal before the tower leaves its list.
        if(onTowerRemoved != null)
            onTowerRemoved(pTower);

        if (pTower.owner == PlayerIngame.playerControl)
            playerTowers.Remove(pTower);
        else
            opponentTowers.Remove(pTower);
    }

    private static void Init()
    {
        // Set before the building-game check, so outside a building game the press hook is never
        // added and Init is not retried.
        mIsInit = true;

        //only setup this manger once, so that it won't get trigger multiple time
        if (Constant.isBuildingGame == false)
            return;

        tk2dUIManager.Instance.gameObject.AddComponent<TowerManager>();

        Camera cam = GameObject.Find("MainCamera").camera;
        Vector3 pos = Vector3.zero;
        RaycastHit hit;
        int layer = 1 << LayerMask.NameToLayer("Default");

        tk2dUIManager.Instance.OnAnyPress += () =>
        {
            // Without a touch, pos keeps the last touch position, zero at first.
            if (Input.touchCount > 0)
                pos = Input.touches[0].position;

            if (Physics.Raycast(cam.ScreenPointToRay(pos), out hit, Mathf.Infinity, layer))
            {
                Leveling leveling = hit.transform.GetComponent<Leveling>();

                if (leveling != null)
                {
                    LevelingController.ShowControls(leveling);
                    mBarShowed = true;
                }
            }
            else if (mBarShowed)
            {
                // A press hitting nothing hides the panel only if one was shown; hitting an object
                // without Leveling changes nothing.
                LevelingController.HideController();
                mBarShowed = false;
            }
        };
    }
    #endregion
}
