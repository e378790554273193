/*
 * Persists level progress and options as text files under Application.dataPath, with fields joined
 * by SAVE_SEPARATOR. Save and Load mirror each other for the four Progress level flags, and
 * SaveOptions and LoadOptions do the same for Options.MasterVolume. Each load leaves the statics
 * unchanged when its file does not exist.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
    // Levels
    public const string SAVE_SEPARATOR = "#SAVE-VALUE#";
    
    public static void Save() {
        string save_file = string.Join(
            SAVE_SEPARATOR, new string[] {
                Progress.Level1Completed.ToString(),
                Progress.Level2Completed.ToString(),
                Progress.Level3Completed.ToString(),
                Progress.Level4Completed.ToString()
            }
        );
       // Example: with only level 1 done the file holds
       // True#SAVE-VALUE#False#SAVE-VALUE#False#SAVE-VALUE#False.
       System.IO.File.WriteAllText(Application.dataPath + "/save.dames", save_file);
    }
    
    public static void Load() {
        if (System.IO.File.Exists(Application.dataPath + "/save.dames")) {
            // Expects the four fields in Save's order; fewer than four throws
            // IndexOutOfRangeException, and bool.Parse throws on text other than true or false.
            string[] save_file = System.IO.File.ReadAllText(Application.dataPath + "/save.dames").Split(new string[] {SAVE_SEPARATOR}, System.StringSplitOptions.None);
            Progress.Level1Completed = bool.Parse(save_file[0]);
            Progress.Level2Completed = bool.Parse(save_file[1]);
            Progress.Level3Completed = bool.Parse(save_file[2]);
            Progress.Level4Completed = bool.Parse(save_file[3]);
        }
    }

    public static void SaveOptions() {
        string save_file = string.Join(
            SAVE_SEPARATOR, new float[] {
                Options.MasterVolume
            }
        );
       System.IO.File.WriteAllText(Application.dataPath + "/options.dames", save_file);
    }

    public static void LoadOptions() {
        if (System.IO.File.Exists(Application.dataPath + "/options.dames")) {
            string[] save_file = System.IO.File.ReadAllText(Application.dataPath + "/options.dames").Split(new string[] {SAVE_SEPARATOR}, System.StringSplitOptions.None);
            // Only the first field is read, and the value is clamped below, so 1.5 loads as 1 and
            // -0.2 as 0.
            float mv = float.Parse(save_file[0]);

            // Data correction
            if (mv < 0)
                mv = 0;
            if (mv > 1)
                mv = 1;

            Options.MasterVolume = mv;
        }
    }
}
