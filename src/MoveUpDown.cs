using UnityEngine;

public class MoveUpDown : MonoBehaviour
{
	//for vertically moving objects; applied to enemy sprites, beer bar platforms

	//move up and down at constant speed with the distance

	public static float rSpeed = 2.5f;
	/// <summary>
	/// distance is in world units above and below the start, so the full range is 2 × distance.
	/// </summary>
	public float distance = 6; //6 is the default distance
	public float originalPosition; //initial position

    public float maxPosition;
    public float minPosition;
    public bool reachedMax;
    public bool reachedMin;
	public int side = 1; //can choose which side the object starts, up or down

	void Start()
	{
		originalPosition = transform.position.y;
		maxPosition = transform.position.y + distance;
		minPosition = transform.position.y - distance;

		// side 1 starts moving up; any other value starts down.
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
	/// Only one flag is false at a time, so one branch moves per step. rSpeed is static and shared
	/// by every instance.
	/// </summary>
	void FixedUpdate()
	{

		if(reachedMax == false){ //variable check start conidion
        // Bounds are checked in world y, but Translate moves along local y. A rotated object may
        // never reach them.
        if(transform.position.y <= maxPosition) //move up until reaches around original position + distance
        {
            transform.Translate (0.0f , rSpeed*Time.deltaTime, 0.0f); //time dependent movement
        }
        else
        {
            // The down branch below runs in the same step. The turn overshoots by up to one step
            // of movement.
            reachedMax = true;//flag check
            reachedMin = false;
        }
        }

       if(reachedMin == false){
        if(transform.position.y >= minPosition) //move down until reaches around original position - distance
        {
            transform.Translate (new Vector3(0.0f , -rSpeed*Time.deltaTime, 0.0f));
        }
        else
        {
            reachedMax = false; //flag check
            reachedMin = true;
        }
       }
	}

}
