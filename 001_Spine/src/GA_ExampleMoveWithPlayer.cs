/*
 * Each frame, places this object half a unit above Player, if one is assigned.
 */
using UnityEngine;

public class GA_ExampleMoveWithPlayer : MonoBehaviour 
{
	public GameObject Player = null;
	
	void Update () 
	{
		if (this.Player != null)
		    this.transform.position = this.Player.transform.position+new Vector3(0,0.5f,0);
	}

}
