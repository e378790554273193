/*
 * Shows the wheel only while the player is grounded, alive and off a ramp, and hides it otherwise
 * by scaling it to zero. It also spins the wheel 20 degrees each fixed step until Deady becomes
 * true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkateWheel : MonoBehaviour
{
    public bool WheelActivation;

    void Start()
    {

        WheelActivation = false;
    }

    void FixedUpdate()
    {
        if (Movement.isGrounded == true && Skate.Deady == false && SkateRamp.onRamp == false)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(0, 0, 0);

        }

        // The flag starts the spin coroutine once. It ends when Deady is true and is not
        // restarted.
        if (WheelActivation == false)
        {
            StartCoroutine(RotateSkateWheel());
            WheelActivation = true;
        }
    }

    IEnumerator RotateSkateWheel()
    {

        while (Skate.Deady == false)
        {
            transform.Rotate(0, 0, -20);
            yield return new WaitForFixedUpdate();
        }
    }
}
