/*
 * Provides a fixed resource amount after a fixed wait. GatherResource starts a coroutine that
 * reports StartGather and then DoneGather after timeToGather seconds. Each call runs its own
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class ResourceProvider : DestructableComponent {
	public ResourceProvider() { }
	
	public enum eState {
		StartGather,
		DoneGather
	}
	
	private int mResourceValue = 10;
	public int resourceValue {
		get {
			return mResourceValue;
		}
	}
	
	private float mTimeToGather = 5f;
	public float timeToGather {
		get {
			return mTimeToGather;
		}
	}
	
	public override void Initialize (Destructable pOwner, IData pData) {
		base.Initialize (pOwner, pData);
	}
	
	public void GatherResource(System.Action<ResourceProvider, eState> pEvent) {
		enabled = true;
		
		StartCoroutine(Gather(pEvent));
	}
	
	private IEnumerator Gather(System.Action<ResourceProvider, eState> pEvent) {
		// This runs synchronously inside GatherResource, before it returns.
		pEvent(this, eState.StartGather);
		yield return new WaitForSeconds(mTimeToGather);
		pEvent(this, eState.DoneGather);
	}
}
