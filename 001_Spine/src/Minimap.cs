/*
 * Draws a minimap: marks the world area between the towers and moves a sprite on the map for each
 * tracked object in proportion. The first AddMapRef instantiates the minimap prefab, whose Awake
 * computes both rectangles and attaches a marker to the camera; destroying the minimap resets
 * this, so a later AddMapRef builds a new one. MinimapRef components push their positions through
 * UpdateReference.
 */
using System.Collections.Generic;
using UnityEngine;

public class Minimap : MonoBehaviour {
	
	private static Minimap mInstance;

	public static List<MinimapRef> mapRef;

	/// <summary>
	/// Static, so UpdateReference works without an instance; the world rectangle's y is its top
	/// edge, matching the minimap rectangle's top edge.
	/// </summary>
	static Rect mWorldRect, mMinimapRect;
	Camera mWorldCam;
	Transform mCamTransform;

	private void Awake()
	{
		mWorldCam = (GameObject.FindObjectOfType(typeof(IngamePanner)) as IngamePanner).camera;
		mCamTransform = mWorldCam.transform;

		Setup();

		// Add camera
		GameObject cameraMarker = GameObject.Find("camera");
		// The camera marker updates itself through its own Update and is not put in mapRef.
		MinimapRef mr = mWorldCam.gameObject.AddComponent<MinimapRef>();
		mr.updateRate = 0.05f;
		mr.Initialize(cameraMarker);
	}

	private void OnDestroy()
	{
		mIsInit = false;
		mInstance = null;
	}

	private void Setup()
	{
		float towerDistance = TowerDefenseGameplay.stageData.towerDistance;
		Vector3 ht = mWorldCam.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
		mWorldRect = new Rect(Tower.referencePosition.x - towerDistance - Constant.towerBorderLeft, 
		                      mWorldCam.transform.position.y + ht.y / 2f, 
		                      towerDistance + Constant.towerBorderLeft + Constant.towerBorderRight ,
		                      ht.y);

		Bounds b = transform.Find("BG").renderer.bounds;
		mMinimapRect = new Rect(b.min.x,
		                        b.max.y,
		                        b.size.x,
							    b.size.y);

	}

	static Vector3 mTmpPos = Vector3.one;
	static Vector3 mTmpPos2;

	private static bool mIsInit = false;

	public static void UpdateReference(MinimapRef pRef)
	{
		mTmpPos2 = pRef.refTransform.position;

		// Linear map from world to minimap: with world x from -10 over width 20 and minimap x from
		// 0 over width 2, world x 0 lands at 0 + 10 × 2 / 20 = 1.
		mTmpPos.x = (mMinimapRect.x + (mTmpPos2.x - mWorldRect.x) * mMinimapRect.width / mWorldRect.width);
		// y is measured down from the top of both rectangles.
		mTmpPos.y = (mMinimapRect.y - (mWorldRect.y - mTmpPos2.y) * mMinimapRect.height / mWorldRect.height);
		mTmpPos.z = 0;
		pRef.displayTransform.position = mTmpPos;
	}

	public static void AddMapRef(Transform pTarget, Color pColor, bool pIsStatic = false, string pCustomDisplay = "dot")
	{
		if (!mIsInit)
			Init();

		tk2dSprite sprite = (Instantiate(Resources.Load("Utilities/Minimap/Legends/" + pCustomDisplay, typeof( GameObject ))) as GameObject).GetComponent<tk2dSprite>();
		sprite.color = pColor;
		sprite.transform.parent = mInstance.transform;

		MinimapRef mr = pTarget.gameObject.AddComponent<MinimapRef>();
		mr.Initialize(sprite.gameObject);

		// Set after Initialize; a static marker stops its Update and keeps the position placed by
		// AddMapRef below.
		mr.isStatic = pIsStatic;

		AddMapRef(mr);
	}

	public static void AddMapRef(MinimapRef pMapRef)
	{
		if (!mIsInit)
			Init();

		mapRef.Add(pMapRef);
		UpdateReference(pMapRef);
	}

	public static void RemoveMapRef(MinimapRef pMapRef)
	{
		if (mapRef != null)
			mapRef.Remove(pMapRef);
	}

	private static void Init()
	{
		// Set before Instantiate, so the new minimap's Awake does not run Init again.
		mIsInit = true;
		mapRef = new List<MinimapRef>(30);
		mInstance = (Instantiate(Resources.Load("Utilities/Minimap/minimap", typeof( GameObject ))) as GameObject).GetComponent<Minimap>();

	}
}
