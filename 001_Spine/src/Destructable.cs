/*
 * Holds hit points and links the sibling behaviour components of one unit or tower. Initialize
 * must run before anything else, because it sets the transform, the facing and the component
 * references. Damage goes through OnAttacked, which notifies listeners, plays a hit effect and
 * unspawns the unit at zero. OnContinue and OnGameover pass round transitions on to the
 * components.
 */
using UnityEngine;

public class Destructable : MonoBehaviour
{
    public delegate void OnAttackedDelegate(float pHitpoints);

    public float hitpoints;
    public eNearness nearness = eNearness.Far;

	public Moving moving;
	public Attacking attacking;
	public Thinking thinking;
	public Spawning spawning;
	public KnockBack knockback;
    public Leveling leveling;
    public tk2dSprite sprite;
    public tk2dSpriteAnimator animator;

    [HideInInspector]
	public Transform mTransform;
    public Destructable.OnAttackedDelegate onAttacked;


	private float mInitHP;
	private IData mData;
	private PlayerIngame mOwner;
    /// <summary>
    /// (-1,1) is kept for the controlled player; Initialize flips it to (1,-1) for any other owner.
    /// </summary>
    private Vector2 mForwardVector = new Vector2(-1, 1);

    [HideInInspector]
	public Vector2 forward;
	private GameObject effect;

	public IData data
	{
		get
		{
			return mData;
		}
	}

	public PlayerIngame owner
	{
		get
		{
			return mOwner;
		}
	}

	protected virtual void Awake()
	{

    }
	
	public virtual void Initialize(PlayerIngame pOwner, IData pData)
	{
		mData = pData;
		mOwner = pOwner;
		// Captures the inspector hit points at initialization, so OnContinue can restore them for
		// the player's units.
		mInitHP = hitpoints;

        if (mOwner != PlayerIngame.playerControl)
        {
            mForwardVector = new Vector2(1, -1);
        }

        forward = mForwardVector;
		mTransform = transform;
		if (animator == null)
		{
			animator = GetComponent<tk2dSpriteAnimator>();
		}
        
		if (sprite == null)
		{
			sprite = GetComponent<tk2dSprite>();
		}
        
		if (knockback == null)
		{
			knockback = GetComponent<KnockBack>();
		}
        
		if (moving == null)
		{
			moving = GetComponent<Moving>();
		}
		
		if (attacking == null)
		{
			attacking = GetComponent<Attacking>();
		}
        
		if (thinking == null)
		{
			thinking = GetComponent<Thinking>();
		}
        
		if (spawning == null)
		{
			spawning = GetComponent<Spawning>();
		}

        if (leveling == null)
        {
            leveling = GetComponent<Leveling>();
        }
        
		// Components are initialized only after every reference has been resolved, in this order:
		// knockback, moving, attacking, thinking, spawning, leveling.
		if (knockback != null)
		{
			knockback.Initialize(this, pData);
		}
        
		if (moving != null)
		{
			moving.Initialize(this, pData);
		}
        
		if (attacking != null)
		{
			attacking.Initialize(this, pData);
		}
        
		if (thinking != null)
		{
			thinking.Initialize(this, pData);
		}
        
		if (spawning != null)
		{
			spawning.Initialize(this, pData);
		}

        if (leveling != null)
        {
            leveling.Initialize(this, pData);
        }
	}

	public void FaceForward()
	{
		sprite.FlipX = false;
		forward = mForwardVector;
	}

	public void FaceBackward()
	{
		sprite.FlipX = true;
		// Backward is the negated forward, for example (-1,1) becomes (1,-1).
		forward = mForwardVector * -1;
	}

	public virtual void OnAttacked(Destructable pAttacker, float pDamage)
	{
		// Hits on a unit at zero or below are ignored. Example: 30 hp and 50 damage gives -20, and
		// listeners receive -20. The value is then clamped to 0 and the unit unspawns, but only if
		// a Spawning component exists.
		if (hitpoints > 0)
		{
			hitpoints -= pDamage;

            if (onAttacked != null)
                onAttacked(hitpoints);

			PlayHit();

			if (hitpoints <= 0 && spawning != null)
			{
				hitpoints = 0;
				spawning.Unspawn();
			}
		}
	}

	protected void PlayHit()
	{
		PlayHit(new Vector3(0, 0, -0.1f));
	}

	protected void PlayHit(Vector3 pPos)
	{
		effect = EffectFactory.LoadEffect("hit");
		effect.transform.position = mTransform.position + pPos;
	}

	public virtual void OnContinue()
	{
		if (owner == PlayerIngame.playerAI)
		{
			// Overwhelming damage sends AI units through the normal death path, so they unspawn
			// instead of being restored.
			OnAttacked(null, 100000);
		}
		else
		{
			hitpoints = mInitHP;
		}
	}

	public virtual void OnGameover()
	{
		if (thinking != null)
		{
			thinking.OnGameOver();
		}
		if (moving != null)
		{
			moving.OnGameOver();
		}
		if (attacking != null)
		{
			attacking.OnGameOver();
		}
		if (spawning != null)
		{
			spawning.OnGameOver();
		}
	}
}
