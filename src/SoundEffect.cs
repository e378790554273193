using UnityEngine;

/// <summary>
/// Looks up shared jump and hit sounds by fixed scene paths so any script can play them through the
/// statics.
/// </summary>
public class SoundEffect : MonoBehaviour
{

    public static AudioSource jump_0, jump_1, jump_2, ouch, pouet;

    // Start is called before the first frame update
    void Start()
    {

        jump_0 = GameObject.Find("/SfxManager/jump_0").GetComponent<AudioSource>();
        jump_1 = GameObject.Find("/SfxManager/jump_1").GetComponent<AudioSource>();
        jump_2 = GameObject.Find("/SfxManager/jump_2").GetComponent<AudioSource>();
        ouch = GameObject.Find("/SfxManager/ouch").GetComponent<AudioSource>();
        pouet = GameObject.Find("/SfxManager/pouet").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
