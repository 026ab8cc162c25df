/*
 * A Destructable tower. Its hit points come from TowerData, with the protagonist tower raised by
 * the owner's defense upgrade. It keeps a progress bar in step with damage, switches to intense
 * music once at 30% life, and shakes when hit. It registers with TowerManager and spawns
 * characters at its door. On game over the losing tower keeps playing hit effects until the player
 * continues.
 */
using UnityEngine;
using System.Collections;

public class Tower : Destructable
{
    public static Vector3 referencePosition
    {
        get
        {
            return Constant.towerRefPos;
        }
    }

	private Vector3 mLocation;
	private tk2dUIProgressBar mProgressBar;

    private float mMaxHitpoints;
    public Vector3 mDoorAlignment;

    private Bounds mBound;
    private bool mIsIntenseMusicPlaying;
    private float mLife30Percent;
    private Vector3 mTmpPos;
    private bool mIsHitAnimation;
	
	public override void Initialize(PlayerIngame pOwner, IData pData)
    {
        // Added before base.Initialize, so the base finds this Leveling and initializes it.
        if (collider != null)
        {
            leveling = gameObject.AddComponent<Leveling>();
        }
        
        base.Initialize(pOwner, pData);

        if (mProgressBar == null)
        {
            mProgressBar = GetComponentInChildren<tk2dUIProgressBar>();
        }


        TowerManager.AddTower(this, PlayerIngame.playerAI == owner);
        
        TowerData data = (TowerData)pData;
        // Replaces the hit points the base captured. OnContinue therefore restores mMaxHitpoints
        // rather than the base's initial value.
        hitpoints = data.towerHitpoints;

        if(data.id == Constant.protagonistTower)
        {
            // Example: 1000 hp with a 0.2 upgrade becomes 1200.
            hitpoints += hitpoints*pOwner.data.GetDefenseUpgrade().value;
        }

        mMaxHitpoints = hitpoints;

        mLife30Percent = mMaxHitpoints*.3f;

        mProgressBar.Value = hitpoints / mMaxHitpoints;
        // Characters spawn at the tower position plus the door offset.
        mLocation = transform.position + mDoorAlignment;


        // mBound is set only in building mode, and IsIntersect relies on it.
        if(Constant.isBuildingGame)
            mBound = renderer.bounds;
	}

	public static GameObject SetupTower(PlayerIngame pPlayer, Vector3 pLocation, TowerData pTower)
    {
		GameObject tower = Resources.Load("Tower/Types/" + pTower.id, typeof(GameObject)) as GameObject;
		// Keeps the prefab's height; only x and z come from the requested location.
		pLocation.y = tower.transform.position.y;
		
		tower = Instantiate(tower, pLocation, Quaternion.Euler(0, 180, 0)) as GameObject;
		tower.AddComponent<Spawning>();


		
		tower.transform.parent = pPlayer.transform;
		
		return tower;
	}

	public override void OnAttacked(Destructable pAttacker, float pDamage)
    {
		base.OnAttacked(pAttacker, pDamage);
		mProgressBar.Value = hitpoints / mMaxHitpoints;
        StartCoroutine(Hit());

        if(hitpoints <= mLife30Percent  && !mIsIntenseMusicPlaying)
        {
            mIsIntenseMusicPlaying = true;
            SoundManager.PlayBGMusic(true, "ghost_circus");
        }
	}
	
	public override void OnGameover()
    {
		base.OnGameover();
		
		if (owner == TowerDefenseGameplay.mLoser)
        {
			// Starts after 1 second and repeats every 0.3 seconds until OnContinue cancels it.
			InvokeRepeating("HitRandom", 1, 0.3f);
			mProgressBar.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Does not call the base. Only the player's tower is restored; the AI tower is left as it is.
	/// </summary>
	public override void OnContinue()
    {
		if (owner == PlayerIngame.playerControl)
		{
			CancelInvoke("HitRandom");
            mProgressBar.gameObject.SetActive(true);
            mProgressBar.Value = 1;
			hitpoints = mMaxHitpoints;
		}
	}
	
	private void HitRandom()
    {
		PlayHit(new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), -0.1f));
	}

    public void SpawnCharacter(Destructable pObject)
    {
        pObject.spawning.Spawn(mLocation);
    }

    public bool IsIntersect(Bounds pBound)
    {
        mTmpPos = pBound.center;
        // Aligns the depth with the door before the test, so a z difference alone does not prevent
        // overlap. Bounds is a struct, so the caller's value is unchanged.
        mTmpPos.z = mLocation.z;

        pBound.center = mTmpPos;
        return mBound.Intersects(pBound);
    }

    private IEnumerator Hit()
    {
        // A hit during a running shake is ignored, so overlapping shakes can't drift the tower
        // from its start position.
        if (!mIsHitAnimation)
        {
            float elapsed = Time.time;
            mIsHitAnimation = true;
            Vector3 startpos = mTransform.position;
            // Pushes 0.02 units against the facing: with forward.x of -1 the tower moves +0.02 in
            // x.
            Vector3 endpos = mTransform.position + new Vector3(-forward.x * 0.02f, 0, 0);
            float time = 0;

            do
            {
                // Progress is normalized over 0.05 seconds. Lerp clamps at 1, so the loop ends
                // exactly at the end position.
                time = (Time.time - elapsed) / 0.05f;
                mTransform.position = Vector3.Lerp(startpos, endpos, time);
                yield return new WaitForEndOfFrame();
            } while (time < 1f);

            elapsed = Time.time;
            do
            {
                time = (Time.time - elapsed) / 0.05f;
                mTransform.position = Vector3.Lerp(endpos, startpos, time);
                yield return new WaitForEndOfFrame();
            } while (time < 1f);

            mIsHitAnimation = false;
        }
        else
        {
            yield return new WaitForEndOfFrame();
        }
    }
}
