/*
 * Plays the AudioSource on the object at /SfxManager/ followed by the given name.
 */
using UnityEngine;

public class SfxManager : MonoBehaviour
{
    public static void SFX(string sfx)
    {
        GameObject.Find("/SfxManager/" + sfx).GetComponent<AudioSource>().Play();
    }
}
