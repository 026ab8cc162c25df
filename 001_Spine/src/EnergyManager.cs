/*
 * Keeps a regenerating energy count, one point per rate seconds, up to a maximum set by the energy
 * level. Reading count or max creates a hidden manager object on first use, and its Awake credits
 * the time since the stored stamp. Destroying it saves the count and stamp and lets the next read
 * create a new one.
 */
using UnityEngine;
using System;

public class EnergyManager : MonoBehaviour {

	public delegate void OnChangedValueDelegate(int pValue);
	public static OnChangedValueDelegate onCountChanged;
	public static OnChangedValueDelegate onLevelChanged;

	static int mCount = -1;
	static int mMax;
	static int mLevel;
	static float mRate = 300f;
	static float mNextGeneration;

	static bool mNotInit = true;
	static EnergyManager mActive;
	DateTimeOffset mLastGeneration;

	public static int count
	{
		get
		{
			Init();
			return EnergyManager.mCount;
		}
		set
		{
			// Only the upper bound is enforced; values below zero pass through.
			if(value > mMax)
				value = mMax;
			EnergyManager.mCount = value;
			if(onCountChanged != null)
				onCountChanged(value);
		}
	}

	public static int max
	{
		get
		{
			Init();
			return mMax;
		}
		set{
			mMax = value;
		}
	}

	public static float rate
	{
		get
		{
			return mRate;
		}
		set
		{
			mRate = value;
		}
	}

	public static int level
	{
		get
		{
			return mLevel;
		}
		set
		{
			mLevel = value;
			// value indexes energyCapacity directly, so it must be a valid index.
			max = (int)GameDatabase.active.energyCapacity[value].value;
			if(onLevelChanged != null)
				onLevelChanged(value);
		}
	}

	public static float nextGeneration
	{
		get{ return mNextGeneration;}
	}

	static void Init()
	{
		if(mNotInit)
		{
			mActive = new GameObject("_Manager").AddComponent<EnergyManager>();
		}
	}

	void Awake()
	{
		mNotInit = false;
		if(!DateTimeOffset.TryParse(PlayerPrefs.GetString("lstGen"), out mLastGeneration))
		{
			mLastGeneration = DateTimeOffset.Now;
		}
		level = PlayerData.defaultData.energyLevel;
		PlayerPrefs.SetString("lstGen", DateTimeOffset.Now.ToString());

		float secondsDiff = (float)(DateTimeOffset.Now - mLastGeneration).TotalSeconds;
		int energyGain = (int)(secondsDiff / mRate);
		// The stamp moves on by the periods credited, so the next start does not credit them again.
		mLastGeneration = mLastGeneration.AddSeconds(energyGain * mRate);
		count = PlayerData.defaultData.energy + energyGain;
		// The first tick waits the rest of the period, e.g. 300 - 950 % 300 = 250 seconds.
		Invoke("OnGenerate", mRate - secondsDiff % mRate);
	}

	void OnGenerate()
	{
		// At the maximum the increment is clamped away, yet the stamp still moves on, so that
		// period is not credited later.
		count++;
		mLastGeneration = DateTimeOffset.Now;
		Invoke("OnGenerate", mRate);
	}

	void OnDestroy()
	{
		PlayerPrefs.SetString("lstGen", mLastGeneration.ToString());
		PlayerData.defaultData.energy = count;
		PlayerData.defaultData.Save();
		mActive = null;
		mNotInit = true;
	}
}
