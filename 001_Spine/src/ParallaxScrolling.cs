/*
 * Scrolls background textures with the camera. Each layer's horizontal texture offset follows the
 * distance from a start point just right of the player's main tower to the camera, recomputed only
 * when the camera's x changes.
 */
using UnityEngine;

public class ParallaxScrolling : MonoBehaviour {

	[System.Serializable]
	public class BackgroundLayer
	{
		public float maxOffset;
		public Renderer renderer;
		Material mMaterial;
		float mMaxDistance;

		public void Initialize(float pMaxDistance, float pCurrentDistance)
		{
			mMaxDistance = pMaxDistance;
			// Taking renderer.material gives this layer its own material instance to offset.
			mMaterial = renderer.material;
			OnChangeDistance(pCurrentDistance);
		}

		public void OnChangeDistance(float pCamDistance)
		{
			// e.g. maxOffset 0.5, mMaxDistance 10 and distance 4 give an offset of 1 - 0.2 = 0.8.
			mMaterial.mainTextureOffset = new Vector2(1 - pCamDistance * maxOffset / mMaxDistance, 0);
		}
	}

	public float maxDistance;
	public BackgroundLayer[] layers;
	Transform mCamera;
	float mInitPosX;
	float mLastScrollX;
	// Use this for initialization
	void Awake () {
		mCamera = GameObject.Find("MainCamera").transform;
	}

	void Start()
	{
		mInitPosX = PlayerIngame.playerControl.towerMain.transform.position.x + 1;
		foreach(BackgroundLayer l in layers)
		{
			l.Initialize(maxDistance, mInitPosX - mCamera.position.x);
		}
	}

	float mTmpx;
	// Update is called once per frame
	void Update () 
	{
		mTmpx = mCamera.position.x;
		if(mTmpx != mLastScrollX)
		{
			mLastScrollX = mTmpx;
			float dist = mInitPosX - mTmpx;
			foreach(BackgroundLayer l in layers)
			{
				l.OnChangeDistance(dist);
			}
		}
	}
}
