using UnityEngine;

public class SpikeBall : MonoBehaviour
{
	 //THIS IS FOR the spiked concrete ball object, being just rotated with speed and direction

public float speed = 3; //3 is original speed
public int direction = 1; //right

	// Start is called before the first frame update
	void Start()
	{

	}

	void FixedUpdate()
	{
		// Rotates speed degrees per fixed step. direction 1 turns positive z, and -1 reverses it.
		transform.Rotate(0.0f,0.0f,speed*direction); //rotation
	}
}
