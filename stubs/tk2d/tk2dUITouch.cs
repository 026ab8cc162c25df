// Stand-in for 2D Toolkit's tk2dUITouch (one touch handed to a tk2dUIItem).
using UnityEngine;

public struct tk2dUITouch
{
	public TouchPhase phase;
	public int fingerId;
	public Vector2 position;
	public Vector2 deltaPosition;
	public float deltaTime;

	public tk2dUITouch(TouchPhase phase, int fingerId, Vector2 position, Vector2 deltaPosition, float deltaTime)
	{
		this.phase = phase;
		this.fingerId = fingerId;
		this.position = position;
		this.deltaPosition = deltaPosition;
		this.deltaTime = deltaTime;
	}
}
