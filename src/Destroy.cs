using UnityEngine;

public class Destroy : MonoBehaviour
{
	//Attached to hitboxes for spike ball, boss slug attack and enemy throwing ninja stars

	// Start is called before the first frame update
	void Start()
	{
	
	}

	void FixedUpdate()
	{
		// Destroys the parent, so this script must sit on a child. Objects are removed once beyond
		// y ±100.
		if(transform.position.y<-100 || transform.position.y>100){  //if it reaches too high or too low, destroy gameObject
			Destroy(transform.parent.gameObject); 
		}
	}
}
