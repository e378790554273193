using UnityEngine;

public class Rotate360 : MonoBehaviour
{
	//applied to: Horizontal and vertical moving spikes, "SpikeBall"

	//these are only rotated at constant speed
	public static float rSpeed = 1.0f; //original speed 1.0f
	public int rotateDirection = 1;
	// Start is called before the first frame update

	void Start()
	{

	}

	void FixedUpdate()
	{

	
	// Degrees per fixed step about z. rSpeed is static, so one value drives every instance.
	transform.Rotate(new Vector3(0, 0, rSpeed)); //rotation along the z axis

	}
    
}
