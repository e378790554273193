using UnityEngine;

public class CustomDamager : MonoBehaviour
{
	//attached to the spikes
	void Start(){
	}
	
	/// <summary>
	/// Only fires for non-trigger collisions, so one side needs a Rigidbody2D.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col){ //check collider between player and obj using rigidbody
		if(col.gameObject.tag == "Player"){
		}
	}
}
