/*
 * Moves a unit along x at constant speed in its owner's forward direction every frame while
 * enabled. Move enables it and starts the animation, and Stop disables it. The location is cached
 * and written to the transform. The cache is reset to the spawn position on spawn, and unspawn
 * stops movement.
 */
using UnityEngine;

public class Moving : DestructableComponent {
	public Moving() { }
	
	public float speed;
	
	private Transform mTransform;
	private Vector3 mLocation;
	private Spawning mSpawning;
	private Destructable _mOwner;
	
	public Vector3 location {
		get {
			return mLocation;
		}
		
		set {
			mLocation = value;
			
			mTransform.position = value;
		}
	}
	
	public void Move() {
		enabled = true;

		PlayAnimator();
	}
	
	public void Stop() {
		enabled = false;
	}
	
	public override void Initialize(Destructable pOwner, IData pData) {
		base.Initialize(pOwner, pData);
		
		if(mTransform == null) {
			mTransform = transform;
			
			mSpawning = GetComponent<Spawning>();
			
			mSpawning.onSpawn += delegate(Spawning spawningComponent, Vector3 location) {
				mLocation = location;
			};

			mSpawning.onUnspawn += delegate(Spawning spawningComponent, Vector3 location) {
				Stop();
			};
		}

		enabled = false;
		
		CharacterData data = (CharacterData)pData;
		// The nearness enum is cast to int before dividing. Example: a value of 300 adds 0.2 to
		// the base move speed.
		speed = data.baseMoveSpeed + (int)owner.nearness / 1500.0f;

		_mOwner = pOwner;
	}
	
	public override void OnInitAnimation() {
		base.OnInitAnimation();
		animatorSpeed = speed;
	}
	
	private void Update() {
		// Time.smoothDeltaTime makes the step per second rather than per frame, and forward.x sets
		// the direction.
		mLocation.x += speed * _mOwner.forward.x * Time.smoothDeltaTime;
		mTransform.position = mLocation;
	}
}
