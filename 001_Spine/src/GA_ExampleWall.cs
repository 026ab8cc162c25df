/*
 * Colors the wall's material gray when the scene starts.
 */
using UnityEngine;

public class GA_ExampleWall : MonoBehaviour 
{
	void Start () 
	{
		this.renderer.material.color = Color.gray;
	}
}
