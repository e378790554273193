using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkateBeer : MonoBehaviour  
{
	//Attached to objects that give score + 50

	/////////////////////////AUXILIARY/////////////////////////////
	public Sprite wing0; //wings
	public Sprite wing1;

	public int waitWing;

	public Vector2 StartingPosition; //initial position
	public GameObject ScoreUp; //score + 50

	public bool ItemTaken;
	///////////////////////////////////////////////////////////////



	// Start is called before the first frame update
	void Start()
	{
		// Assigning into a Vector2 drops z.
		StartingPosition = new Vector3(transform.position.x, transform.position.y); //initial posiition
		ItemTaken = false;

		StartCoroutine(MoveUpDown());
		StartCoroutine(RotateBeer()); //3 coroutines later

	}	

	void FixedUpdate()
	{
		// A 31-step cycle: wing0 for steps 0 to 14, wing1 for 15 to 29, and one reset step with no
		// sprite change.
		if(waitWing <= 14){ //sprite change
			GetComponent<SpriteRenderer>().sprite = wing0;
		} else if(waitWing >14 && waitWing <= 29){
			GetComponent<SpriteRenderer>().sprite = wing1;
		}
		else{
			waitWing = -1;
		}
		waitWing+=1;

	}

	void OnTriggerEnter2D(Collider2D trigger){ //check player's capsulecollider
		if(trigger.gameObject.tag == "Player"){ //when collider is triggered by player and not dead in bonus level
			// Collection is ignored while Skate.Deady is true.
			if(Skate.Deady == false){
				StartCoroutine(CollectBeer());
			}
		}
	}

	


	/// <summary>
	/// The collider is disabled first so the hidden item can't trigger again during the 6 s.
	/// Afterwards it returns and can be collected for another 50.
	/// </summary>
	IEnumerator CollectBeer(){ //function coroutine when the player already takaes the beer
	GetComponent<SpriteRenderer>().enabled = false;  //disappear from the map
	GetComponent<BoxCollider2D>().enabled = false;

	ScoreUp.SetActive(true);  //activate score sprite
	Skate.scoreDistance += 50;  //score + 50

	SfxManager.SFX ("dames"); //sound

	StartCoroutine(Health.GetHealedFlash_Anim()); //makes health blink


	yield return new WaitForSeconds(6.0f);  //after 6s
	ScoreUp.SetActive(false); //deactivate score sprite
	GetComponent<SpriteRenderer>().enabled = true; //set sprites back
	GetComponent<BoxCollider2D>().enabled = true;
	}




		IEnumerator MoveUpDown(){  //moving mechanism of object up and down until taken

			// Bobs ±0.4 around the start at 0.01 per step, about 80 steps per leg. The motion
			// continues while the item is hidden.
			float TopPosition = StartingPosition.y+0.4f; //top position
			float BottomPosition = StartingPosition.y-0.4f; //bottom position

			while(ItemTaken == false){

				while (transform.position.y <= TopPosition){ //move up at constant speed to top position after calculation with BottomPosition
				transform.Translate(new Vector2(0.0f,0.01f));
				yield return new WaitForFixedUpdate();
				}

				while (transform.position.y >= BottomPosition){ //move down at constant speed to Bottom position after calculation with TopPosition
				transform.Translate(new Vector2(0.0f,-0.01f));
				yield return new WaitForFixedUpdate();
				}
			}
			yield return null;

		}


		IEnumerator RotateBeer(){ //rotation mechanism of the beer object until taken

			float RightRotation = 0.12f; //rotation value clockwise
			float LeftRotation = -0.12f;  //rotation value counterclockwise

			while(ItemTaken == false){

				// localRotation.z is a quaternion component, not an angle. z = sin(angle/2), so
				// 0.12 is about 13.8°. At 0.2° per step that is about 69 steps from upright.
				while (transform.localRotation.z <= RightRotation){ //starting, becomes clockwise and rotate until rightrotation is reached, then 
				transform.Rotate(new Vector3(0,0,0.2f));
				yield return new WaitForFixedUpdate();
				}
				while (transform.localRotation.z >= LeftRotation){ //this while loop is finished, then left rotation function is called
				transform.Rotate(new Vector3(0,0, -0.2f));
				yield return new WaitForFixedUpdate();
				}
			}
			yield return null;

		}

}
