/*
 * Tracks whether the player is riding a ramp through the shared static onRamp, which Skate uses
 * for bonus score and SkateWheel uses to hide the wheel. Entering the trigger in the air while
 * falling turns on the ramp's solid collider and plays the ramp sound. Any other airborne entry,
 * or leaving the trigger, turns it back off. Update copies the flag into the hero animator every
 * frame.
 */
using UnityEngine;

public class SkateRamp : MonoBehaviour
{

    public GameObject Ramp;
    public AudioSource rampSfx;
    public static bool onRamp;

    void Start()
    {
        onRamp = false;
        rampSfx = GameObject.Find("/PlayerSkate").GetComponent<AudioSource>();
    }

    void Update()
    {
        if (onRamp == true)
        {

            Movement.hero_animator.SetBool("onRamp", true);
        }
        else
        {
            Movement.hero_animator.SetBool("onRamp", false);
        }
    }

    void OnTriggerEnter2D(Collider2D trigger)
    {

        // Entries while grounded or after the crash are ignored and leave the state unchanged.
        if (Skate.Deady == false && Movement.isGrounded == false)
        {
            if ((trigger.gameObject.tag == "Player"))
            {
                // A second airborne entry while already on the ramp, or one made while rising,
                // switches the ramp off.
                if (onRamp == false && Skate.isFalling == true)
                {
                    Ramp.GetComponent<PolygonCollider2D>().enabled = true;
                    onRamp = true;
                    rampSfx.Play();
                }
                else
                {
                    Ramp.GetComponent<PolygonCollider2D>().enabled = false;
                    onRamp = false;
                    rampSfx.Stop();
                }
                
            }
        }
    }

    void OnTriggerExit2D(Collider2D trigger)
    {

        if ((trigger.gameObject.tag == "Player"))
        {
            onRamp = false;
            Ramp.GetComponent<PolygonCollider2D>().enabled = false;
            rampSfx.Stop();
        }
    }
}
