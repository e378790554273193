using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BossLauncher : MonoBehaviour
{

	////////////////////////BOSS RELATED////////////////////////////
	//launches the boss at checkpoint in the "CreazyLand" scene
	public static bool bossHasLaunched = false;
	public static bool BossCheckpointReached = false;//for hub portal, respawns player at checkpoint
	public GameObject mainCamera;
	public static RectTransform bar; //the HP bar
	////////////////////////BOSS RELATED////////////////////////////

	void Start()
	{
		// Static flags survive scene loads, so this one is reset here. BossCheckpointReached is
		// not reset, so Triggers can still read it after a reload.
		bossHasLaunched = false; //flag check
		mainCamera = GameObject.Find("/Player/Character/Main Camera"); //main camera object, not the same one as boss because Moving_camera obj contains the boss as well
		// bar is static and read by BossHeart, so this must run before any heart is hit.
		bar = GameObject.Find("/UI/BossHP/Image/Bar").GetComponent<RectTransform>(); //Hp bar below UI, where it reflects when the boss gets hurt
	}

	void OnTriggerEnter2D(Collider2D trigger){ //checks collider with player

		// The boss sequence starts once per scene load, and only for a Player-tagged collider.
		if(!bossHasLaunched && trigger.gameObject.tag == "Player"){
			/////////////BOSS RELATED/////////////
			BossCheckpointReached = true; //flag check for dying later on, respawning point
			StartCoroutine(MoveCamera());
			StartCoroutine(BarCharge());
			Movement.backgroundMusic.clip = GameObject.Find("/Music/music_boss").GetComponent<AudioSource>().clip; //change BGM
			Movement.backgroundMusic.loop = true;
			Movement.backgroundMusic.Play();
			bossHasLaunched = true;
			/////////////BOSS RELATED/////////////
		}
		// These lines sit outside the check above, so they run for every collider that enters, not
		// just the player's first entry.
		Destroy(GameObject.Find("/MapObject/LifeSoap (1)"));  //destroy the remaining items on the checkpoint to prevent getting hit by boss while taking
		Destroy(GameObject.Find("/MapObject/LifeSoap (2)"));  
		Destroy(GameObject.Find("/MapObject/LifeSoap (3)"));  
		Destroy(GameObject.Find("/MapObject/LifeSoap (4)"));   
	}



	////////////////////////BOSS RELATED////////////////////////////
	IEnumerator MoveCamera(){ //animation to move camera from beginning of boss scene
		// Moves 0.02 units per fixed step until local x is 0 or below. Starting from x = 2, that
		// takes 100 steps.
		while(mainCamera.transform.localPosition.x>0.0f){ //the camera moves as long as its position is above 0.0
			mainCamera.transform.Translate(new Vector3(-0.02f,0.0f,0.0f));
			yield return new WaitForFixedUpdate();
		}
		yield return null;
	}

	IEnumerator BarCharge(){  //this is for the boss' HP Bar
		GameObject.Find("/UI/BossHP/Image").SetActive(true);
		yield return new WaitForSeconds(2.4f);
		// After a 2.4 s delay the bar grows 1 unit per fixed step. From a width of 0 it takes 111
		// steps to fill.
		while(bar.sizeDelta.x<111.0f){  //as long as it's less than 111.0f, the bar will change as time passes (5s)
			bar.sizeDelta = new Vector2(bar.sizeDelta.x+1.0f,6.0f);
			yield return new WaitForFixedUpdate();
		}
		// Snaps to exactly 111, which BossHeart treats as full HP width.
		bar.sizeDelta = new Vector2(111.0f,6.0f); //the position of the bar, orange when ready
		yield return null;
	}
	////////////////////////BOSS RELATED////////////////////////////
}
