using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossHeart : MonoBehaviour
{
	////////////////////////BOSS RELATED////////////////////////////
	//This script is applied to the 3 hearts in the map, making them work when hit by the boss' attacks
	public int waitHeart;
	////////////////////////BOSS RELATED////////////////////////////
	
	// Start is called before the first frame update
	void Start()
	{
		waitHeart = 0;
	}
	
	/// <summary>
	/// One bob cycle is 81 fixed steps: 40 steps down, 40 steps up, and one idle step at 80 where
	/// the counter resets. Each leg moves 40 × 0.006 = 0.24 units, so the heart always ends back
	/// where it started.
	/// </summary>
	void FixedUpdate(){
		if(waitHeart<40){ //floating Motion
		transform.Translate(0.0f,-0.006f,0.0f);
		}
		if(waitHeart>=40 && waitHeart<80){
		transform.Translate(0.0f,0.006f,0.0f);
		}
		if(waitHeart>=80){ // reset the animation
		waitHeart=-1;
		}
		waitHeart+=1; //waiting function
	}




	void OnTriggerEnter2D(Collider2D trigger){ //check collider with player's slug attack & custom bullet attacks
		if(trigger.gameObject.name=="LittleDames (3)"){
			/////////////BOSS RELATED/////////////
			HeartGetHit(6);
			/////////////BOSS RELATED/////////////
		}
		if(trigger.gameObject.name=="TripleLaser"){
			/////////////BOSS RELATED/////////////
			HeartGetHit(15);
			/////////////BOSS RELATED/////////////
		}
	}

	////////////////////////BOSS RELATED////////////////////////////
	void HeartGetHit(int damage){
		SfxManager.SFX("heart_damaged");
		Boss.BossHP = Boss.BossHP-damage;  //Reduce boss' HP
		// The clamp runs before the bar coroutine starts, so the bar never chases a negative
		// target.
		if(Boss.BossHP<0) Boss.BossHP=0;  //lowest value is 0
		StartCoroutine(UpdateBossHPBar()); //HP Bar on UI
		StartCoroutine(HeartGotDamaged()); //Colour animation when the boss is hit
		// This is set after both coroutines start, so the bar still shrinks to zero on the killing
		// hit.
		if(Boss.BossHP<=0) {
			Boss.BossDead = true;  //When dead, break the loop in the boss' "Action" function in "Boss.cs"
		}
	}

	IEnumerator UpdateBossHPBar(){ //animation processing when boss is hit by custom bullets
		// Bar width is compared directly with BossHP, so one HP equals one width unit. It shrinks
		// 0.25 per fixed step, so a 6 damage hit takes 24 steps. Each hit starts its own loop, so
		// overlapping hits shrink the bar faster.
		while(BossLauncher.bar.sizeDelta.x>Boss.BossHP){
			BossLauncher.bar.sizeDelta = new Vector2(BossLauncher.bar.sizeDelta.x-0.25f,6.0f);
			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Red, green and blue each show for 0.06 s, then hide for 0.06 s, which is 0.36 s in total.
	/// </summary>
	IEnumerator HeartGotDamaged(){ //quick colour animation on the boss to signify damage
		Boss.DamageDisplayer.GetComponent<Image>().color = new Color(1.0f,0.0f,0.0f,0.5f); //RED
		Boss.DamageDisplayer.SetActive(true);
		yield return new WaitForSeconds(0.06f);

		Boss.DamageDisplayer.SetActive(false);
		yield return new WaitForSeconds(0.06f);
		
		Boss.DamageDisplayer.GetComponent<Image>().color = new Color(0.0f,1.0f,0.0f,0.5f); //GREEN
		Boss.DamageDisplayer.SetActive(true);
		yield return new WaitForSeconds(0.06f);

		Boss.DamageDisplayer.SetActive(false);
		yield return new WaitForSeconds(0.06f);
		
		Boss.DamageDisplayer.GetComponent<Image>().color = new Color(0.0f,0.0f,1.0f,0.5f); //BLUE
		Boss.DamageDisplayer.SetActive(true);
		yield return new WaitForSeconds(0.06f);

		Boss.DamageDisplayer.SetActive(false);
		yield return new WaitForSeconds(0.06f);
	}
	////////////////////////BOSS RELATED////////////////////////////
}
