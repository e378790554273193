using UnityEngine;

public class CollisionDetect : MonoBehaviour
{
	//Applied to moving platforms, as players are childs with it
	//Enable player/beer/enemy to be moved with platforms

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}


	void OnCollisionEnter2D(Collision2D col){ 
		// Prefab and Enemy objects are moved through their parent, so they need one. The whole
		// object then rides the platform with its world position kept.
		if(col.gameObject.tag=="Prefab" || col.gameObject.tag=="Enemy"){
			col.gameObject.transform.parent.SetParent(this.gameObject.transform,true); //change parent of player/enemy
		}else{
			col.gameObject.transform.SetParent(this.gameObject.transform,true);
		}
	}

	/// <summary>
	/// On leaving, Prefab and Enemy return under /MapObject and Player returns under /Player.
	/// Anything else goes to the scene root.
	/// </summary>
	void OnCollisionExit2D(Collision2D col){
			if(col.gameObject.tag=="Prefab" || col.gameObject.tag=="Enemy"){
			col.gameObject.transform.parent.SetParent(GameObject.Find("/MapObject").transform);  //return parent to otherwise
		} else if(col.gameObject.tag=="Player"){
			col.gameObject.transform.SetParent(GameObject.Find("/Player").transform);
		}else{
		col.gameObject.transform.parent = null;
		}
	}
}
