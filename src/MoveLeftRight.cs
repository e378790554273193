using UnityEngine;

public class MoveLeftRight : MonoBehaviour
{
	//for horizontally moving objects; applied to enemy sprites, beer bar platforms

	//take current object's starting position
	//move left and right at given speed with the distance

	public static float rSpeed = 2.5f;
	/// <summary>
	/// distance is in world units each side of the start, so the full range is 2 × distance.
	/// </summary>
	public float distance = 6; //6 is the default distance
	public float originalPosition; //initial position

    public float maxPosition;
    public float minPosition;
    public bool reachedMax;
    public bool reachedMin;
	public int side = 1; //can choose which side the object starts, left or right

	void Start()
	{
		originalPosition = transform.position.x;
		maxPosition = transform.position.x + distance; //previous original position + distance
		minPosition = transform.position.x - distance; //previous original position - distance

		// side 1 starts moving right; any other value starts left.
		if (side == 1) //check start conidion
        {
            reachedMax = false;
            reachedMin = true;
        }
        else
        {
            reachedMax = true;
            reachedMin = false;
        }
	}

	/// <summary>
	/// Only one flag is false at a time, so one branch moves per step. rSpeed is static, so
	/// changing it changes every instance.
	/// </summary>
	void FixedUpdate()
	{

		if(reachedMax == false){ //variabes in Start function check
        // Bounds are checked in world x, but Translate moves along the object's own x. A z-rotated
        // object may never reach them.
        if(transform.position.x <= maxPosition) //move right until reaches around original position + distance
        {
            transform.Translate (rSpeed*Time.deltaTime, 0.0f, 0.0f); //time dependent movement
        }
        else
        {
            // On flipping, the left branch below runs in the same step. The turn point overshoots
            // by up to one step of rSpeed × deltaTime.
            reachedMax = true; //flag reset
            reachedMin = false;
        }
        }

       if(reachedMin == false){
        if(transform.position.x >= minPosition) //move left until reaches around original position - distance
        {
            transform.Translate (new Vector3(-rSpeed*Time.deltaTime, 0.0f, 0.0f));
        }
        else
        {
            reachedMax = false;  //flag reset
            reachedMin = true;
        }
       }
	}

}
