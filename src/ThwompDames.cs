using UnityEngine;

public class ThwompDames : MonoBehaviour
{
	//THIS IS FOR the trap "Thwompdames" in "Level4"

public Vector3 startPos; //initial position
public Vector3 currentPos; //continuously moving position
public Vector3 destPos; 
public Rigidbody2D Dames; //rigidbody
public Transform groundCheck; //child object that makes it fall when its position touches the ground
public float checkRadius; //for the groundcheck child to calculate the distance
public LayerMask whatIsGround;
public bool ready = true;
public float lerpDuration = 3f; 
public bool move; //flag check
public bool isGrounded;
public float timeElapsed;

	void Start()
	{
		startPos = transform.position; //starting position
		Dames = GetComponent<Rigidbody2D>(); 
	}

	void FixedUpdate()
	{
		// ready false means the trap is dropping, so the ground check only runs during a drop.
		// Landing makes it ready again.
		if(ready == false){ //check if ground is touched only if ready to fall
		isGrounded = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsGround); //if groundchild position meets whatIsGround

			if (isGrounded)
			{
				ready = true; //landed
				SfxManager.SFX ("thwompDames");
			}
		}
	}

	void OnTriggerStay2D (Collider2D trigger){ //check player collider
    if (trigger.gameObject.tag == "Player"){ //when entered
		// OnTriggerStay2D fires every step while the player is inside. This guard starts only one
		// drop per landing. Turning off isKinematic hands the body to gravity.
		if(ready){ //when player collider is touched, falls to ground
			ready = false;
			Dames.isKinematic = false; //start falling by pushing player
		}	
	}
	}
}
