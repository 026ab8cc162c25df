/*
 * Base AI that calls NextTask at most once every 0.2 seconds while enabled; subclasses put their
 * decisions in NextTask. At game over, units owned by the losing player take 1000 damage.
 */
using UnityEngine;

public class Thinking : DestructableComponent {
	public Thinking() { }
	
	protected virtual void Start() {
	}
	
	protected virtual void OnDestroy() {
	}
	
	public override void OnGameOver() {
		base.OnGameOver();
		
		if(owner.owner == TowerDefenseGameplay.mLoser) {
			owner.OnAttacked(null, 1000);
		}
	}
	
	public virtual void NextTask() {
	}
	
	private float mLastUpdate;
	private void Update() {
		if(Time.time - mLastUpdate > 0.2f) {
			mLastUpdate = Time.time;
			NextTask();
		}
	}
}
