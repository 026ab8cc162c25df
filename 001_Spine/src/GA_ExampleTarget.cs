/*
 * A spinning yellow target that adds 10 score when an object named Ball hits it, then flashes
 * green for half a second.
 */
using UnityEngine;
using System.Collections;

public class GA_ExampleTarget : MonoBehaviour 
{
	public float SpinSpeed = 0.5f;
	/// <summary>
	/// True during the flash; while set, the spin torque stops and further hits add no score.
	/// </summary>
	private bool _hit = false;

	void Start () 
	{
		this.renderer.material.color = Color.yellow;
	}
	
	void Update () 
	{
		if (!this._hit)
			this.rigidbody.AddTorque(Vector3.forward*SpinSpeed);
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name.Equals("Ball") && !this._hit)
		{
			GA_ExampleHighScore.AddScore(10,this.gameObject.name,collision.transform.position);
			StartCoroutine(this.FlashColor(0.5f));
		}
	}

	IEnumerator FlashColor(float duration)
	{
		// Set before the wait and cleared after it, so a hit during the 0.5 s flash is ignored.
		this._hit = true;
		this.renderer.material.color = Color.green;
		yield return new WaitForSeconds(duration);
		this._hit =false;
		this.renderer.material.color = Color.yellow;
	}
}
