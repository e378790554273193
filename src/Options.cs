/*
 * Holds the master volume that GameData saves, loads and clamps to 0..1.
 */
using UnityEngine;

public class Options : MonoBehaviour {
    public static float MasterVolume = 1;
    
    void Start() {
    }

    void Update() {
    }
}
