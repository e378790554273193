using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ninja : MonoBehaviour
{
	//THIS IS FOR the RED ninja that throw "Ultramar"

public GameObject prefab; //ninja star that is spawned
public GameObject eyes; 

//code auxiliary
public int throwWait;

public bool activateEnemy;
public AudioSource audioData; //NINJA SOUND

void Start(){
throwWait = 100;
}

private void OnBecameVisible()

	{
		activateEnemy = true;
	}
	private void OnBecameInvisible()
	{
		activateEnemy = false;
	}

/// <summary>
/// The counter only advances while visible. It starts at 100, so the first throw comes 51 steps
/// after first becoming visible, then one every 151 steps.
/// </summary>
void FixedUpdate()
	{
		
		if (activateEnemy){
			throwWait+=1;

		// A new EyeFlash starts on each of steps 121 to 150. They all end once throwWait leaves
		// that window and leave the eyes off.
		if(throwWait>120 && throwWait<=150){

				StartCoroutine(EyeFlash()); //eyes change colour beforehand

			}

		if(throwWait>150){
							// The star spawns off-screen, then is placed at the ninja's local
							// origin once parented. As a child it also follows the ninja's
							// movement.
							GameObject ninjaStar = Instantiate(prefab, new Vector3(-100,-100,0), Quaternion.identity);

							ninjaStar.transform.parent = transform;
							ninjaStar.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
							ninjaStar.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

							StartCoroutine(ThrowShuriken(ninjaStar));
							throwWait = 0;
			}
		}
	}

/// <summary>
/// Moves 12 units/s along the star's own x. Only child 0 spins, so that axis stays unrotated. The
/// star is destroyed after 200 fixed steps.
/// </summary>
IEnumerator ThrowShuriken(GameObject go){
int wait=0;

// Child 0 carries both the sound and the spinning sprite. Without it the star flies silent and
// unrotated.
if(go.transform.childCount>0){ //play audio
				audioData = go.transform.GetChild(0).GetComponent<AudioSource>();
				audioData.Play(0);
}

while(wait<200){

	go.transform.Translate(-12.0f*Time.deltaTime,0.0f,0.0f);  //go left at fast speed, add rotation on the sprite/actual star
	if(go.transform.childCount>0){
		go.transform.GetChild(0).Rotate (0.0f, 0.0f, 800.0f*Time.deltaTime);
	}
	wait+=1;
	
	yield return new WaitForFixedUpdate();
}

Destroy(go);
}


IEnumerator EyeFlash(){ //quick colour change before throwing
	while(throwWait>120 && throwWait<=150){
		eyes.SetActive(true);
		yield return new WaitForSeconds(0.04f);
		
		eyes.SetActive(false);
		yield return new WaitForSeconds(0.04f);

	}
	eyes.SetActive(false);
	yield return null;
}
}
