/*
 * Pools effect GameObjects by prefab name in static queues. LoadEffect reactivates an idle
 * instance, or instantiates a new one from Resources. Only LoadEffect creates a name's queue, so
 * UnloadEffect can pool only names that were loaded before. Clear drops the queues without
 * destroying what they hold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectFactory 
{
	static Dictionary<string, Queue<GameObject>> mEffectDic = new Dictionary<string,Queue<GameObject>>(3);
	public static GameObject LoadEffect(string pName)
	{
		if(!mEffectDic.ContainsKey(pName))
		{
			mEffectDic.Add(pName, new Queue<GameObject>(5));
		}
		
		Queue<GameObject> pool = mEffectDic[pName];
		if(pool.Count>0) {
			GameObject c = pool.Dequeue();
			// Callers deactivate instances before unloading them, so reuse turns them back on.
			c.SetActive(true);
			return c;
		}
		else {
			return GameObject.Instantiate(Resources.Load("Utilities/Prefabs/Effects/"+pName, typeof(GameObject))) as GameObject ;
		}
	}
	
	public static void UnloadEffect(string pName, GameObject pEffect)
	{
		if(mEffectDic.Count>0)
		{
			// At most 8 idle instances are kept per name; extra ones, and those of a name with no
			// pool, are destroyed.
			if(mEffectDic.ContainsKey(pName) && mEffectDic[pName].Count < 8)
				mEffectDic[pName].Enqueue(pEffect);
			else
				GameObject.Destroy(pEffect);
		}
		else
			GameObject.Destroy(pEffect);
	}
	
	public static void Clear()
	{
		mEffectDic.Clear();
	}
}
