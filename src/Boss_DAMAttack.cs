using UnityEngine;

public class Boss_DAMAttack : MonoBehaviour
{
	////////////////////////BOSS RELATED////////////////////////////
	//Boss attack, slug is launched along the top of the green screen, only seen by the player, hitbox deactivated when reaches director position

	void Start()
	{
	}

	/// <summary>
	/// The collider is recomputed from x every step, so a slug back below x = 340 becomes hittable
	/// again. It spins 8 degrees clockwise per step.
	/// </summary>
	void FixedUpdate()
	{
	transform.Rotate(0, 0, -8);  //rotation on itself
		if(transform.position.x>340.0f){  //when the slug reaches the director, get rid of the hitbox so as to not hit the player when intangible
			GetComponent<BoxCollider2D>().enabled = false;
		}else{
			GetComponent<BoxCollider2D>().enabled = true;
		}
	}
	////////////////////////BOSS RELATED////////////////////////////
}
