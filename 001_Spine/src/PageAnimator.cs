using UnityEngine;

/// <summary>
/// Animated part of a page: OnActive plays its default clip when the object shows, OnDeactivate
/// runs when it hides.
/// </summary>
public class PageAnimator : MonoBehaviour
{
	protected virtual void Awake()
	{
	}

	private void OnEnable()
	{
		OnActive();
	}

	private void OnDisable()
	{
		OnDeactivate();
	}

	protected virtual void OnActive()
	{
		animation.Play();
	}

	protected virtual void OnDeactivate()
	{
	}
}
