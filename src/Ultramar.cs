using UnityEngine;

public class Ultramar : MonoBehaviour
{
	//THIS IS FOR the red ninja projectile, implements "homing" mechanism

public int waitUltramar;
public Rigidbody2D wezo;
public SpriteRenderer wezoSprite;
public GameObject player;

public bool activateEnemy;
	// Start is called before the first frame update
	void Start()
	{
		player = GameObject.Find("/Player/Character");

		waitUltramar = 0;
		wezo = GetComponent<Rigidbody2D>();
		wezoSprite = GetComponent<SpriteRenderer>();
	}

		private void OnBecameVisible()

	{
		activateEnemy = true;
	}
	private void OnBecameInvisible()
	{
		activateEnemy = false;
	}

	void FixedUpdate()
	{
		// The counter also advances while off-screen, so once past 160 it fires on the first
		// visible step. After that it fires every 161 steps.
		if(activateEnemy && waitUltramar > 160)
		{
			SfxManager.SFX ("ultramar");
			// Only the horizontal sign follows the player; vertical speed is always -11.3. At
			// equal x it goes left. flipX matches the direction.
			if(transform.position.x >= player.transform.position.x){
				wezoSprite.flipX = false; //dont flip the sprite
				wezo.velocity = new Vector2 (-4f,-11.3f); //homing projectile, makes it always go left too
			}
			else{ 
				wezoSprite.flipX = true; //flip sprite
				wezo.velocity = new Vector2 (4f,-11.3f); //make it go right for when player crosses over
			}
			waitUltramar = 0;
		}
		waitUltramar++;
	}
}
