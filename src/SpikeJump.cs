using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpikeJump : MonoBehaviour
{
	//THIS IS FOR the green evil dude that jumps up and down

public int jumpWait;
private static float jumpHeight = 15.0f; //original 30.0f

public bool activateEnemy;


	// Start is called before the first frame update
	void Start()
	{
jumpWait = 0;
	}


	void FixedUpdate()
	{
		if(activateEnemy){
		// Jumps every 151 steps while visible. The counter is kept while off-screen, so it resumes
		// where it stopped.
		jumpWait+=1; //waits for 150 frames

		if(jumpWait>150){
			StartCoroutine(Action());  //jump
			SfxManager.SFX ("spikeJump"); //SOUND
			jumpWait = 0;
		}
		}
	}

	private void OnBecameVisible()

	{
		activateEnemy = true;
	}
	private void OnBecameInvisible()
	{
		activateEnemy = false;
	}

	IEnumerator Action(){
		// Velocity is set, not added, so every jump reaches the same height whatever the current
		// motion.
		GetComponent<Rigidbody2D>().velocity = Vector2.up * jumpHeight;  //makes it jump vertically

		yield return new WaitForSeconds(1.0f);
	
	}
}
