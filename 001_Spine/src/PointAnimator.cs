/*
 * Base for the points popup that PointCounter creates. It keeps the counter, and OnEnd destroys
 * the popup's object.
 */
using UnityEngine;

public class PointAnimator : MonoBehaviour {
	public PointAnimator() { }
	
	protected PointCounter mCounter;
	public virtual void Initialize(PointCounter pCounter) {
		mCounter = pCounter;
	}
	
	protected virtual void Start() {
	}
	
	public virtual void OnEnd() {
		Destroy(gameObject);
	}
	
	public virtual void OnDestroy() {
	}
}
