/*
 * Steers a rigidbody left and right from the horizontal input axis, driving its x velocity toward
 * input times Speed.
 */
using UnityEngine;

public class GA_ExampleController : MonoBehaviour 
{
	public float Speed = 1f;
	public float MaxVelocityChange = 10f;

    void Update () 
    {
        Vector3 move = new Vector3(Input.GetAxis("Horizontal"),0,0);
        move*=this.Speed;
        Vector3 velocity = this.rigidbody.velocity;
        // The gap between target and current velocity is applied as VelocityChange, so it lands in
        // one step unless clamped to MaxVelocityChange.
        Vector3 velocityChange = move - velocity;
        velocityChange.x = Mathf.Clamp(velocityChange.x, -MaxVelocityChange, MaxVelocityChange);
        velocityChange.y = 0;
        velocityChange.z = 0;
        this.rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
    }
}
