using UnityEngine;

public class ParticleEffect : MonoBehaviour {

	private ParticleSystem mParticle;
	private float mRuntime;
	
	// Use this for initialization
	void Awake () {
		mParticle = particleSystem;
		mParticle.Play();
		
		// Hides the effect 0.2 seconds after the particle system's current time, plus one frame.
		mRuntime = mParticle.time + 0.2f;
		
		mParticle.Play();
	}
	
	void WillHide() {
		gameObject.SetActive(false);
	}
	
	void OnEnable()
	{
		// Awake has set mParticle and mRuntime before the first enable.
		if(mParticle!=null) {
			mParticle.Play();	
		}
		
		Invoke("WillHide", mRuntime + Time.deltaTime);
	}
	
	void OnDisable() {
		// Always returns to the "hit" pool, whatever prefab this component sits on.
		EffectFactory.UnloadEffect("hit", gameObject);
	}
}
