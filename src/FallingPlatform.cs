using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingPlatform : MonoBehaviour
{
	//THIS IS FOR the falling platforms under which drops the brown beer

public GameObject platform; //object for the platform
public bool hasFallen; 



	// Start is called before the first frame update
	void Start()
	{
	}
	
	/// <summary>
	/// Any collision starts the fall, not only the player's. The flag stops a second coroutine from
	/// starting.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col){
		if(!hasFallen) //for the first time landing on it in original scene
		{
			StartCoroutine(StartFalling());
			hasFallen = true; //flag check to skip the code during following frames
		}
	}


	IEnumerator StartFalling(){
		// WaitForSeconds(0) resumes every frame and the step uses deltaTime, so the fall is 1.95
		// units per second. It stops at y ≤ -100.
		while(platform.transform.position.y>-100.0f){ //go under until it reaches y=-100
			platform.transform.Translate(0.0f,-1.95f*Time.deltaTime,0.0f); //fall very slowly
			yield return new WaitForSeconds(0.0f);
		}
		yield return new WaitForSeconds(0.0f);
	}
}
