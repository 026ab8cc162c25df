/*
 * Moves a ball at constant speed Speed, starting downward with a small random sideways tilt.
 */
using UnityEngine;

public class GA_ExampleBall : MonoBehaviour 
{
	public float Speed = 1f;
	
	void Start () 
	{
		this.rigidbody.velocity = new Vector3(Random.value * 0.2f - 0.1f,-1,0)*Speed;
	}
	
	void Update () 
	{
		this.rigidbody.AddForce(Vector3.down*0.0001f);
		this.rigidbody.velocity = this.rigidbody.velocity.normalized*Speed;	
	}
}
