using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Triggers : MonoBehaviour
{
	//applied to triggers in CloudPlatformPuzzle; makes spawn area where can move bubbles
	public GameObject firstBall; 
	public GameObject secondBall;
	public GameObject thirdBall;

	public bool activatedDoor; //conditions that when puzzle is true

	public bool activatedSecondDoor;
	
	public bool activatedRaisingSpike;
	public bool activatedBoostSecondBall;


	// Start is called before the first frame update
	void Start()
	{
		// The static checkpoint flag outlives scene reloads, so a reload puts the player at the
		// boss checkpoint.
		if(BossLauncher.BossCheckpointReached) { //checkpoint point respawn
			GameObject.Find("/Player/Character").transform.position = new Vector2 (303.24f,5.25f);
		}
	}

	void FixedUpdate()
	{

    // Each block is guarded by its own flag, set in the same step, so each action happens once per
    // scene. Both balls must meet these bounds in the same step.
    if(activatedDoor == false && firstBall.transform.position.y < 1.0f && secondBall.transform.position.y < 1.0f && firstBall.transform.position.x > 164.0f && secondBall.transform.position.x > 164.0f){
	    //if ball 1 and 2 are under the Door1 (the first door in the level), open it
		StartCoroutine(UnlockDoor());
        /////ACTIVATE 
        activatedDoor = true;
	}

	// Reads the static Movement.rb, which must be assigned before this step.
	if(activatedRaisingSpike == false && Movement.rb.transform.position.x > 180.4f){
	    //if player has passed x value 180.4f in the scene, raise the large spike wall
		StartCoroutine(RaiseSpike());
        /////ACTIVATE 
        activatedRaisingSpike = true;
	}

	// Requiring both x and y keeps a ball that is only falling past from opening the door.
	if(activatedSecondDoor == false && thirdBall.transform.position.x > 228.3 && thirdBall.transform.position.y <36.5){ 
	    //if ball 3 has fallen in the water and meets conditions, opens door2
		//conditions prevent door from raising when bubble is just falling
		StartCoroutine(UnlockSecondDoor());
		/////ACTIVATE 
		activatedSecondDoor = true;
	}

	// A single 4.45 impulse along x, so the resulting speed change is 4.45 / mass.
	if(activatedBoostSecondBall == false && secondBall.transform.position.x > 142.5f && secondBall.transform.position.y < 5.0f){
		//if second ball meets the conditions of positiion, launch it using rigidbody (with damping, making the animation a bit better looking) to move further inside the cava
		secondBall.GetComponent<Rigidbody2D>().AddForce(new Vector2(4.45f,0.0f),ForceMode2D.Impulse);
		/////ACTIVATE 
		activatedBoostSecondBall = true;
	}

	}
	IEnumerator UnlockDoor(){ //door 1 puzzle
		GameObject Door1 = GameObject.Find("/Door1"); //object with door1's name

		// Moves 0.1 per fixed step with no final snap, so the door stops up to 0.1 below -1.
		while(Door1.transform.position.y > -1.0f){ //go down while its top position is y > -1.0f, translate constantly at a speed
			Door1.transform.Translate(new Vector2(0.0f, -0.1f));
			yield return new WaitForFixedUpdate();
		}

		yield return null; //end coroutine
	}

	IEnumerator UnlockSecondDoor(){
		GameObject Door2 = GameObject.Find("/Door2"); //same concept for door 2

		// The same scheme as door 1; it stops up to 0.1 below 0.
		while(Door2.transform.position.y > 0.0f){ //go down until y < 0.0
			Door2.transform.Translate(new Vector2(0.0f, -0.1f));
			yield return new WaitForFixedUpdate();
		}

		yield return null;
	}

	IEnumerator RaiseSpike(){ //third puzzle
		GameObject TriggerGrid = GameObject.Find("/Grid Movable/RaisingSpike"); //find the spikewall to raise

		while(TriggerGrid.transform.position.y < 37.9f){ //go up until y > 37.9 (comparing current y position)
			TriggerGrid.transform.Translate(new Vector2(0.0f, 0.075f));
			yield return new WaitForFixedUpdate();
		}
		// Snaps to 37.9 because the 0.075 steps overshoot the target.
		TriggerGrid.transform.position = new Vector2(TriggerGrid.transform.position.x,37.9f); //exact position set
		yield return null;
	}
}
