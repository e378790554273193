/*
    The input management is messy because each joystick has a specific layout
    I made it as general as possible to allow many buttons/actions with many controller layout
    The more layout we impleement the more this code will become a bit messy, please add comments!
*/
using UnityEngine;

public class InputManager : MonoBehaviour {
    /// <summary>
    /// Latch set when Get reports a vertical push. Up and Down share it, so one push counts once,
    /// and it is cleared only when Get sees the axis at exactly 0.
    /// </summary>
    public static bool v_isAxisInUse;   // Vertical
    /// <summary>
    /// The same latch for the horizontal axis, shared by Left and Right.
    /// </summary>
    public static bool h_isAxisInUse;   // Horizontal

    void Start() {
        v_isAxisInUse = false;
        h_isAxisInUse = false;
    }

    /// <summary>
    /// Returns true only on the frame a mapped button goes down, or once per stick push for Up,
    /// Down, Left and Right. The input name must match exactly, and an unknown name returns false.
    /// Button 0 answers both Valid and Jump, and buttons 0 to 3 all answer Jump.
    /// </summary>
    public static bool Get(string input) {
        // Joystick (xbox only for now)
        if (Input.GetKeyDown("joystick button 0") && input == "Valid"){
            return true;
        }
        if (Input.GetKeyDown("joystick button 0") && input == "Jump"){
            return true;
        }
        if (Input.GetKeyDown("joystick button 1") && input == "Jump"){
            return true;
        }
        if (Input.GetKeyDown("joystick button 2") && input == "Jump"){
            return true;
        }
        if (Input.GetKeyDown("joystick button 3") && input == "Jump"){
            return true;
        }
        if (Input.GetKeyDown("joystick button 4") && input == "L"){
            return true;
        }
        if (Input.GetKeyDown("joystick button 5") && input == "R"){
            return true;
        }
        if (Input.GetKeyDown("joystick button 6") && input == "Back"){
            return true;
        }
        if (Input.GetKeyDown("joystick button 7") && input == "Start"){
            return true;
        }
        // Vertical pushes need a value beyond 0.8, horizontal ones beyond 0.5. Example: with the
        // stick held at 0.9, the first Get("Up") returns true, and every later call returns false
        // until one sees the axis back at 0.
        if (Input.GetAxis("Vertical") > 0.8 && input == "Up" && !v_isAxisInUse){
            v_isAxisInUse = true;
            return true;
        }
        if (Input.GetAxis("Vertical") < -0.8 && input == "Down" && !v_isAxisInUse){
            v_isAxisInUse = true;
            return true;
        }
        // This reset is reached only when no earlier branch returned, so a call that reports a
        // press never clears a latch.
        if (Input.GetAxis("Vertical") == 0){
            v_isAxisInUse = false;
        }
        if (Input.GetAxis("Horizontal") > 0.5 && input == "Right" && !h_isAxisInUse){
            h_isAxisInUse = true;
            return true;
        }
        if (Input.GetAxis("Horizontal") < -0.5 && input == "Left" && !h_isAxisInUse){
            h_isAxisInUse = true;
            return true;
        }
        if (Input.GetAxis("Horizontal") == 0){
            h_isAxisInUse = false;
        }

        return false;
    }

    /// <summary>
    /// Held version of Get: buttons report true on every frame they are down, and stick directions
    /// on every frame past the same thresholds, without reading or setting the latches.
    /// </summary>
    public static bool GetKeep(string input) {
        // Joystick (xbox only for now)
        if (Input.GetKey("joystick button 0") && input == "Valid"){
            return true;
        }
        if (Input.GetKey("joystick button 0") && input == "Jump"){
            return true;
        }
        if (Input.GetKey("joystick button 1") && input == "Jump"){
            return true;
        }
        if (Input.GetKey("joystick button 2") && input == "Jump"){
            return true;
        }
        if (Input.GetKey("joystick button 3") && input == "Jump"){
            return true;
        }
        if (Input.GetKey("joystick button 4") && input == "L"){
            return true;
        }
        if (Input.GetKey("joystick button 5") && input == "R"){
            return true;
        }
        if (Input.GetKey("joystick button 6") && input == "Back"){
            return true;
        }
        if (Input.GetKey("joystick button 7") && input == "Start"){
            return true;
        }
        if (Input.GetAxis("Vertical") > 0.8 && input == "Up"){
            return true;
        }
        if (Input.GetAxis("Vertical") < -0.8 && input == "Down"){
            return true;
        }
        if (Input.GetAxis("Horizontal") > 0.5 && input == "Right"){
            return true;
        }
        if (Input.GetAxis("Horizontal") < -0.5 && input == "Left"){
            return true;
        }

        return false;
    }
}
