using UnityEngine;

public class LifeSoap : MonoBehaviour
{
	//Applied to soap; TAKING ITEMS - LIFE
	//For floating up and down

	public int waitSoap;
	public AudioSource audioData;


	// Start is called before the first frame update
	void Start()
	{
		waitSoap = 0;
	}

	void OnTriggerEnter2D(Collider2D trigger){ //check with player's collider or upperhitbox's
		if(trigger.gameObject.tag == "Player" || trigger.gameObject.name=="UpperHitbox"){
			// HP is an int, so healing applies only at 1 or 2: it never revives at 0 or exceeds 3.
			// At full HP the soap stays and can be taken later.
			if(Health.HP <3 && Health.HP>0){ //when above zero and not full
				Health.HP = Health.HP + 1; //increase life
				SfxManager.SFX ("dames"); //SOUND
				StartCoroutine(Health.GetHealedFlash_Anim()); //health blinking
				transform.position = new Vector2(-100.0f,-100.0f); //set soap outside map
			}
		}
	}

	void FixedUpdate(){

		// A 41-step cycle: 20 steps down, 20 up, each leg 0.3 units.
		if(waitSoap<20){ //very slow floating up & down
		transform.Translate(0.0f,-0.015f,0.0f);
		}
		if(waitSoap>=20 && waitSoap<40){
		transform.Translate(0.0f,0.015f,0.0f);
		}
		if(waitSoap>=40){ //reset animation
		waitSoap = -1;
		}
		waitSoap+=1;
	}
}
