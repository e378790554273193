/*
 * While volume is the selected options row, holding right or left changes master volume by 0.01
 * per physics step. The value is clamped to the range 0 to 1, applied to the AudioListener, and
 * shown on the slider.
 */
using UnityEngine;

public class VolumeControl : MonoBehaviour
{
    public float tmpVol;
    public GameObject volumeSlider;
    void Start()
    {
        tmpVol = Options.MasterVolume;
    }

    void FixedUpdate()
    {
        if (MenuOptionsNavigation.menuOptionPosition == 1)
        {
            if (Input.GetKey("right") || Input.GetKey("d") || InputManager.GetKeep("Right"))
            {
                tmpVol += 0.01f;
            }
            if (Input.GetKey("left") || Input.GetKey("a") || InputManager.GetKeep("Left"))
            {
                tmpVol -= 0.01f;
            }
            if (tmpVol < 0)
                tmpVol = 0;
            if (tmpVol > 1)
                tmpVol = 1;
            Options.MasterVolume = tmpVol;
            AudioListener.volume = Options.MasterVolume;
            // The slider x is the volume times 6.126, so a volume of 0.5 puts the handle at 3.063.
            volumeSlider.transform.localPosition = new Vector2(Options.MasterVolume * 6.126f, 0.0058f);
        }
    }
}
