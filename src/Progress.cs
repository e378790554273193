/*
 * Static progress flags shared across scenes; GameData persists only the four level flags.
 */
using UnityEngine;

public class Progress : MonoBehaviour {
    public static bool Level1Completed;
    public static bool Level2Completed;
    public static bool Level3Completed;
    public static bool Level4Completed;
    public static bool EnBedaineActivated;
    public static int LastLevelLaunched;
}
