/*
 * Holds the static multiplayer flag that the menu sets and the level select clears.
 */
using UnityEngine;

public class Multiplayer : MonoBehaviour
{
    public static bool inMultiplayer;

    void Start()
    {
        
    }

   
    void Update()
    {
        
    }
}
