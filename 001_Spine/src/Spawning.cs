/*
 * Places a unit in the world and announces spawn and unspawn to other components through
 * delegates. Spawn offsets depth by nearness, lowers y for the Mid and Near rows, sets scale and
 * adds a small rotating z offset to stagger sprites. It then fires onSpawn and shows the renderer
 * and shadow. Unspawn hides the shadow and fires onUnspawn. PlayAnimator hides the sprite and
 * plays an explosion effect above it.
 */
using UnityEngine;

public class Spawning : DestructableComponent {
    public delegate void SpawningDelegate(Spawning pComponent, Vector3 pLocation);
    public Spawning() { }
    public SpawningDelegate onSpawn;
    public SpawningDelegate onUnspawn;
    private static float HEAVEN_HEIGHT = 2.0f;
    private Vector3 mOrigScale;
    /// <summary>
    /// Shared by all instances, so successive spawns cycle through 11 z offsets.
    /// </summary>
    private static int mZIndex = 0;

    private float mTargetY;
    private float mInitialY;

    private Vector3 mPos;
    private Moving mMoving;
    private GameObject mShadow;
    
    private tk2dSpriteAnimator mExplosion;

    private void OnDestroy() {
        onSpawn       = null;
        onUnspawn     = null;
    }
    
    public override void Initialize(Destructable pOwner, IData pData) {
        base.Initialize(pOwner, pData);

        if(mMoving == null) {
			mMoving = pOwner.moving;
			
            if(pOwner.sprite != null) {
                mOrigScale = pOwner.sprite.scale;
            }
        }
        
        if(mShadow == null) {
            Transform trans = transform.FindChild("shadow");
            if(trans != null) {
                mShadow = trans.gameObject;
            }
        }
    }
    
    public virtual void Spawn(Vector3 pLocation) {
        owner.sprite.scale = mOrigScale;

        // The depth shift grows with the nearness value divided by 10.
        pLocation.z -= Constant.zSpacing * ((int)owner.nearness / 10f);
        switch(owner.nearness) {
        case eNearness.Mid:
            pLocation.y = pLocation.y - Constant.ySpacing;
            break;
        case eNearness.Near:
            pLocation.y = pLocation.y - Constant.ySpacing * 2;
            break;
        }
        
        // Scale is the nearness value in hundredths; for example, 100 gives 1.0.
        owner.transform.localScale = Vector3.one * ((int)owner.nearness / 100f);

        // Example: with mZIndex at 3, z drops by a further 0.003. The counter wraps from 10 back
        // to 0.
        pLocation.z += mZIndex * -0.001f;
        if(mZIndex < 10) {
            mZIndex++;
        } else {
            mZIndex = 0;
        }
        
        transform.position = pLocation;
        
        mInitialY = pLocation.y;
        mTargetY = mInitialY + HEAVEN_HEIGHT;

        // Fires after the position is set, so listeners such as Moving and KnockBack read the
        // final location.
        if(onSpawn != null) {
            onSpawn(this, pLocation);
        }
		
		renderer.enabled = true;
		
		if(mShadow != null) {
            mShadow.gameObject.SetActive(true);
		}
    }
    
    public virtual void Unspawn() {
		if(mShadow != null) {
            mShadow.gameObject.SetActive(false);
		}
		
        if(onUnspawn != null) {
            onUnspawn(this, transform.position);
        }
    }
	
	public void PlayAnimator() {
		mExplosion = EffectFactory.LoadEffect("Explosion").GetComponent<tk2dSpriteAnimator>();
		
		renderer.enabled = false;
		mExplosion.transform.position = transform.position + new Vector3(0, 0.25f, 0);
		mExplosion.Play();
	}
}
