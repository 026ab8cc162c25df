// Stand-in for 2D Toolkit's tk2dUIManager: turns the engine's touches into tk2dUIItem presses.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
	private static tk2dUIManager mInstance;

	public Camera uiCamera;
	public LayerMask raycastLayerMask = -1;
	public event Action OnAnyPress;

	// The item each finger pressed, released when that finger ends.
	private Dictionary<int, tk2dUIItem> mPressed = new Dictionary<int, tk2dUIItem>();

	public static tk2dUIManager Instance
	{
		get
		{
			if (mInstance == null)
				mInstance = FindObjectOfType<tk2dUIManager>();
			return mInstance;
		}
	}

	public Camera UICamera
	{
		get
		{
			if (uiCamera == null)
				uiCamera = GetComponent<Camera>();
			return uiCamera != null ? uiCamera : Camera.main;
		}
		set { uiCamera = value; }
	}

	private void Awake()
	{
		if (mInstance == null)
			mInstance = this;
	}

	private void OnDestroy()
	{
		if (ReferenceEquals(mInstance, this))
			mInstance = null;
	}

	private void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				tk2dUIItem item = HitItem(touch.position);
				if (item != null && !mPressed.ContainsKey(touch.fingerId))
				{
					mPressed[touch.fingerId] = item;
					item.Press(new tk2dUITouch(touch.phase, touch.fingerId, touch.position, Vector2.zero, 0));
				}
				if (OnAnyPress != null)
					OnAnyPress();
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				tk2dUIItem item;
				if (!mPressed.TryGetValue(touch.fingerId, out item))
					continue;
				mPressed.Remove(touch.fingerId);
				if (item == null)
					continue;
				if (touch.phase == TouchPhase.Ended && HitItem(touch.position) == item)
					item.Release();
				else
					item.Exit();
			}
		}
	}

	// The enabled item whose enabled collider a ray through pPos hits first, or null: through the UI
	// camera, then through the scene's other cameras, the deepest first.
	private tk2dUIItem HitItem(Vector2 pPos)
	{
		Camera ui = UICamera;
		List<Camera> cams = new List<Camera>(Camera.allCameras);
		cams.Remove(ui);
		cams.Sort((a, b) => b.depth.CompareTo(a.depth));
		if (ui != null)
			cams.Insert(0, ui);
		foreach (Camera cam in cams)
		{
			RaycastHit hit;
			if (!Physics.Raycast(cam.ScreenPointToRay(pPos), out hit, Mathf.Infinity, raycastLayerMask))
				continue;
			tk2dUIItem item = hit.collider.GetComponent<tk2dUIItem>();
			if (item != null && item.enabled && item.gameObject.activeInHierarchy && hit.collider.enabled)
				return item;
		}
		return null;
	}
}
