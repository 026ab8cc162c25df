/*
 * Colors itself red; when an object named Ball hits it, it reports game over at that spot and
 * destroys the ball.
 */
using UnityEngine;

public class GA_ExampleFloor : MonoBehaviour 
{
	void Start () 
	{
		this.renderer.material.color = Color.red;
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name.Equals("Ball")) 
		{
			GA_ExampleHighScore.GameOver(collision.transform.position);
			Destroy(collision.gameObject);
		}
	}
}
