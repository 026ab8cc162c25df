/*
 * Runs a single cannon special attack with a cooldown. isReady creates the cannon prefab on first
 * use and reports whether it can fire. Fire hides the range pointer, shows the cannon and starts
 * Animate. Animate sweeps a ground effect from the tower reference position out to mMaxDistance,
 * spawning explosions that damage nearby non-tower targets. Update passes cooldown progress, the
 * seconds since the last Fire divided by mCooldownRate, to onCooldownChanged and calls
 * OnRegenerate once it reaches 1. OnDestroy clears mPlayer and onCooldownChanged.
 */
using System;
using System.Collections;
using UnityEngine;

public class Cannon : MonoBehaviour
{
	private static Cannon mInstance;

	public Transform mHitgroundEffect;

	/// <summary>
	/// Sweep length in world units; Awake lowers it to the stage's tower distance when that is
	/// smaller.
	/// </summary>
	public float mMaxDistance = 4f;

	/// <summary>
	/// Seconds for a full cooldown: with 60, thirty seconds after firing the progress reported is
	/// 0.5.
	/// </summary>
	public float mCooldownRate = 60f;

	public static Action<float> onCooldownChanged;

	public static Action onReady;

	private GameObject mChildCannon;

	private Animation mAnim;

	private Renderer mRenderer;

	private Vector3 mInitPos;

	private float mTargetPos;

	private Vector3 mPosAnim;

	private static PlayerIngame mPlayer;

	private GameObject mPointer;

	private float mElapsed;

	private bool mIsReady;

	private Vector3 mLastPos;

	public static bool isReady
	{
		get
		{
			if (Cannon.mInstance == null)
			{
				Cannon.mInstance = (UnityEngine.Object.Instantiate(Resources.Load("Utilities/Prefabs/Cannon", typeof(GameObject))) as GameObject).GetComponent<Cannon>();
			}
			return Cannon.mInstance.mIsReady;
		}
	}

	private void Awake()
	{
		this.mChildCannon = base.transform.GetChild(0).gameObject;
		this.mAnim = this.mChildCannon.animation;
		this.mRenderer = this.mChildCannon.renderer;
		this.mInitPos = Tower.referencePosition;
		this.mInitPos.y = 0.4f;
		this.mInitPos.z = -0.27f;
		this.mPosAnim = this.mInitPos;
		this.mPointer = (UnityEngine.Object.Instantiate(Resources.Load("Utilities/Prefabs/Pointer", typeof(GameObject))) as GameObject);
		float towerDistance = TowerDefenseGameplay.stageData.towerDistance;
		// Caps the sweep. For example, 4 with a tower distance of 3 becomes 3.
		if (this.mMaxDistance > towerDistance)
		{
			this.mMaxDistance = towerDistance;
		}
		Vector3 pointerPos = this.mInitPos;
		// The pointer marks the far end of the sweep, at negative x from the start.
		pointerPos.x -= this.mMaxDistance;
		this.mPointer.transform.position = pointerPos;
		// The cooldown is counted from creation, so the first ready state comes mCooldownRate
		// seconds after Awake.
		this.mElapsed = Time.time;
	}

	private void OnDestroy()
	{
		Cannon.mPlayer = null;
		Cannon.onCooldownChanged = null;
	}

	private void OnRegenerate()
	{
		if (Cannon.mInstance == null)
		{
			Cannon.mPlayer = PlayerIngame.playerControl;
			Cannon.mInstance = (UnityEngine.Object.Instantiate(Resources.Load("Utilities/Prefabs/Cannon", typeof(GameObject))) as GameObject).GetComponent<Cannon>();
		}
		this.mIsReady = true;
		this.mPointer.SetActive(true);
		if (Cannon.onReady != null)
		{
			Cannon.onReady();
		}
	}

	private IEnumerator Animate(float pDistance)
	{
		this.mRenderer.material.color = Color.clear;
		this.mHitgroundEffect.position = this.mInitPos;
		// The sweep runs toward smaller x, matching the pointer placed in Awake.
		this.mTargetPos = this.mInitPos.x - pDistance;
		this.mAnim.Play("CannonExplosion_Entrance");
		yield return new WaitForSeconds(this.mAnim.clip.length);
		this.mHitgroundEffect.gameObject.SetActive(true);
		yield return new WaitForEndOfFrame();
		float startTime = Time.time;
		float progress = 0f;
		// At 0.4 seconds per unit, a 4-unit sweep takes 1.6 seconds.
		float duration = pDistance * 0.4f;
		float lastExplosion = 0f;
		do
		{
			progress = (Time.time - startTime) / duration;
			this.mPosAnim.x = Mathf.Lerp(this.mInitPos.x, this.mTargetPos, progress);
			this.mHitgroundEffect.position = this.mPosAnim;
			yield return new WaitForEndOfFrame();
			// Explosions are throttled to one per 0.08 seconds, about 20 over a 1.6-second sweep.
			// The first frame always fires one because lastExplosion starts at zero.
			if (Time.time - lastExplosion > 0.08f)
			{
				lastExplosion = Time.time;
				this.ExplodeAtPosition(this.mHitgroundEffect.position);
			}
		}
		while (progress < 1f);
		this.mHitgroundEffect.gameObject.SetActive(false);
		this.mAnim.Play("CannonExplosion_Exit");
		yield return new WaitForSeconds(this.mAnim.clip.length + 0.5f);
		this.mChildCannon.SetActive(false);
	}

	private void ExplodeAtPosition(Vector3 pPosition)
	{
		this.mLastPos = pPosition;
		GameObject explosion = UnityEngine.Object.Instantiate(Resources.Load("Utilities/Prefabs/CannonExplosion", typeof(GameObject))) as GameObject;
		explosion.transform.position = pPosition;
		if (Cannon.mPlayer == null)
		{
			Cannon.mPlayer = PlayerIngame.playerControl;
		}
		// SearchComparer does the damage itself for each target it is handed.
		Cannon.mPlayer.SearchVulnerable(true, new PlayerIngame.SearchVulnerableDelegate(this.SearchComparer));
	}

	private bool SearchComparer(Destructable pTarget)
	{
		// Only the x distance to the latest blast counts, and towers are excluded.
		if (pTarget as Tower == null && Mathf.Abs(pTarget.transform.position.x - this.mLastPos.x) < Constant.singleExplosionRange_Cannon)
		{
			pTarget.OnAttacked(null, Constant.singleExplosionDamage_Cannon);
		}
		// Always returns false; its effect is the damage applied above.
		return false;
	}

	public static void Fire()
	{
		// Uses mInstance directly, so it must already have been created, for example by reading
		// isReady.
		Cannon.mInstance.mIsReady = false;
		Cannon.mInstance.mPointer.SetActive(false);
		Cannon.mInstance.mChildCannon.SetActive(true);
		Cannon.mInstance.StartCoroutine(Cannon.mInstance.Animate(Cannon.mInstance.mMaxDistance));
		Cannon.mInstance.mElapsed = Time.time;
		Cannon.mInstance.enabled = true;
	}

	private void Update()
	{
		float cooldownProgress = (Time.time - this.mElapsed) / this.mCooldownRate;
		if (Cannon.onCooldownChanged != null)
		{
			Cannon.onCooldownChanged(cooldownProgress);
		}
		if (cooldownProgress >= 1f)
		{
			this.OnRegenerate();
		}
	}
}
