/*
 * Drives the title screen: a blinking press-start prompt, a six-entry main list and a two-entry
 * multiplayer list, each moved with keyboard or InputManager directions and confirmed to load a
 * scene. Start loads saved data, resets static gameplay flags left over from other scenes and
 * looks up every menu object by path into static fields. Update runs one of two branches each
 * frame depending on onMultiplayerSubMenu, and the main branch does nothing until the static
 * canMenu flag is raised, which Patch does after its version check or its timeout. FixedUpdate
 * animates the prompt only while canMenu is true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuNavigation : MonoBehaviour
{
    //Objects
    public static GameObject pressStart;
    /// <summary>
    /// These are static, so each Start overwrites them with the objects of the newly loaded scene.
    /// </summary>
    public static GameObject menu_adventure;
    public static GameObject menu_homerun;
    public static GameObject menu_leaderboard;
    public static GameObject menu_proskater;
    public static GameObject menu_multiplayer;
    public static GameObject menu_options;
    public static GameObject menuMulti_multiplayerAdventure;
    public static GameObject menuMulti_multiplayerBattle;

    //SceneMaker
    public static bool customMode = false;

    //Var
    public static int menuPosition = 1;
    /// <summary>
    /// menuPosition (1..6) and this (1..2) are static, so they keep their value across scene loads
    /// and the last choice is still highlighted when the menu scene comes back.
    /// </summary>
    public static int multiMenuPosition = 1;
    /// <summary>
    /// Counts fixed steps for the press-start blink cycle, from 0 up to 90.
    /// </summary>
    public int wait;
    /// <summary>
    /// False on each new instance while the press-start prompt shows; the first confirm press sets
    /// it, and from then on arrows move the selection and confirm loads a scene.
    /// </summary>
    public bool canNavigate;
    /// <summary>
    /// Gate for all main-menu input; Start clears it and Patch raises it.
    /// </summary>
    public static bool canMenu;
    /// <summary>
    /// Set by the first keyboard arrow press; from then on InputManager Up/Down is ignored until
    /// Start clears the flag again.
    /// </summary>
    public bool usingKeyboard;
    public bool onMultiplayerSubMenu;
    
    
 
    // Start is called before the first frame update
    void Start()
    {
        // Saved progress and options are loaded before the menu reads or changes any state.
        GameData.Load();
        GameData.LoadOptions();
        // These are static values that other modes change and that outlive scene loads, so the
        // menu puts them back to their base values each time it opens.
        HomeRunManager.CurrentlyInHomeRun = false;
        Skate.currentlyInSkate = false;

        //Reverting jump changes
        Movement.speed = 7f;
        Movement.jumpForce = 23;
        LevelComplete.fixBackground = false;
    
        //Disabling multiplayer flag
        Multiplayer.inMultiplayer = false;
        onMultiplayerSubMenu = false;
        
        // GameObject.Find only returns active objects, so these must be active when the scene
        // starts; the script hides and shows them through their Image component instead of
        // deactivating them. A path that matches nothing leaves the field null, and Update then
        // throws on it.
        pressStart = GameObject.Find("/Canvas/PressStart");
        menu_adventure = GameObject.Find("/Canvas/Menu_adventure");
        menu_homerun = GameObject.Find("/Canvas/Menu_homerun");
        menu_leaderboard = GameObject.Find("/Canvas/Menu_leaderboard");
        menu_proskater = GameObject.Find("/Canvas/Menu_proskater");
        menu_multiplayer = GameObject.Find("/Canvas/Menu_multiplayer");
        menu_options = GameObject.Find("/Canvas/Menu_options");
        menuMulti_multiplayerAdventure = GameObject.Find("/Canvas/MenuMulti_multiplayerAdventure");
        menuMulti_multiplayerBattle = GameObject.Find("/Canvas/MenuMulti_multiplayerBattle");

        // Keyboard mode and menu access start off on every visit; only Patch reopens the access
        // gate.
        usingKeyboard = false;
        canMenu = false;

        wait = 0;
    }

    // Update is called once per frame
    void Update()
    {
        //On multiplayer sub-menu
        if (onMultiplayerSubMenu)
        {
            //Erase menu options
            menu_adventure.GetComponent<Image>().enabled = false;
            // The sub-menu re-applies this visibility every frame, so the six main images stay
            // hidden and the two multiplayer images stay shown for as long as the flag is set.
            menu_homerun.GetComponent<Image>().enabled =  false;
            menu_leaderboard.GetComponent<Image>().enabled =  false;
            menu_proskater.GetComponent<Image>().enabled =  false;
            menu_multiplayer.GetComponent<Image>().enabled =  false;
            menu_options.GetComponent<Image>().enabled =  false;
            
            //Write down multiplyer options
            menuMulti_multiplayerAdventure.GetComponent<Image>().enabled = true;
            menuMulti_multiplayerBattle.GetComponent<Image>().enabled =  true;
            
            //Go back to main menu
            if (Input.GetKeyDown("escape") || InputManager.Get("Back"))
            {
                // Back restores the main list and resets the sub-menu cursor to 1, so the next
                // visit starts on the adventure entry.
                menuMulti_multiplayerAdventure.GetComponent<Image>().enabled = false;
                menuMulti_multiplayerBattle.GetComponent<Image>().enabled =  false;
                
                menu_adventure.GetComponent<Image>().enabled = true;
                menu_homerun.GetComponent<Image>().enabled =  true;
                menu_leaderboard.GetComponent<Image>().enabled =  true;
                menu_proskater.GetComponent<Image>().enabled =  true;
                menu_multiplayer.GetComponent<Image>().enabled =  true;
                menu_options.GetComponent<Image>().enabled =  true;

                onMultiplayerSubMenu = false;
                multiMenuPosition = 1;
            }

            // Confirm loads a scene at once: position 1 opens the multiplayer adventure scene, any
            // other value the battle scene.
            if (Input.GetKeyDown("space") || Input.GetKeyDown("return") || InputManager.Get("Valid") || InputManager.Get("Start"))
            {
                if (multiMenuPosition == 1)
                {
                    SceneManager.LoadScene("Scenes/MultiplayerAdventure");
                }
                else
                {
                    SceneManager.LoadScene("Scenes/MultiplayerBattle");
                }
            }

            //KEYBOARD
            if (Input.GetKeyDown("up") || Input.GetKeyDown("w"))
            {
                // A keyboard step switches on keyboard mode, which disables the joystick branch
                // below for the rest of the visit.
                usingKeyboard = true;
                multiMenuPosition--;
                SfxManager.SFX("pouet");
            }
            else if (Input.GetKeyDown("down") || Input.GetKeyDown("s"))
            {
                usingKeyboard = true;
                multiMenuPosition++;
                SfxManager.SFX("pouet");
            }
            
            
            //JOYSTICK
            if (!usingKeyboard && InputManager.Get("Up"))
            {
                // InputManager Up/Down is read only while no keyboard arrow has been used.
                multiMenuPosition--;
                SfxManager.SFX("pouet");
            }
            else if(!usingKeyboard && InputManager.Get("Down"))
            {
                multiMenuPosition++;
                SfxManager.SFX("pouet");
            }
        
            //KEYBOARD & JOYSTICK
            if (canNavigate)
            {
                // Wraps the cursor: stepping up from 1 gives 0, which becomes 2; stepping down
                // from 2 gives 3, which becomes 1.
                if (multiMenuPosition < 1)
                {
                    multiMenuPosition = 2;
                }

                if (multiMenuPosition > 2)
                {
                    multiMenuPosition = 1;
                }
            }
            
            //Highlighting the selected option
            if (multiMenuPosition == 1)
            {
                // The selected entry is tinted cyan and the other one white.
                menuMulti_multiplayerAdventure.GetComponent<Image>().color = Color.cyan;
                menuMulti_multiplayerBattle.GetComponent<Image>().color = Color.white;
            }
            else
            {
                menuMulti_multiplayerAdventure.GetComponent<Image>().color = Color.white;
                menuMulti_multiplayerBattle.GetComponent<Image>().color = Color.cyan;
            }
            
        }
        //Not on multiplayer sub-menu
        else
        {
            // On the main list Back quits the application whether or not the menu is unlocked;
            // Application.Quit has no effect in the editor.
            if (Input.GetKeyDown("escape") || InputManager.Get("Back"))
            {
                Application.Quit();
            }

            // Everything below waits for canMenu, so input during the version check or its timeout
            // is ignored.
            if (canMenu)
            {
                if (Input.GetKeyDown("space") || Input.GetKeyDown("return") || InputManager.Get("Valid") ||
                    InputManager.Get("Start"))
                {
                    // The first confirm only leaves the press-start screen: it hides the prompt,
                    // shows the six entries and enables navigation without loading anything.
                    if (!canNavigate)
                    {
                        SfxManager.SFX("pouet");
                        pressStart.GetComponent<Image>().enabled = false;

                        menu_adventure.GetComponent<Image>().enabled = true;
                        menu_homerun.GetComponent<Image>().enabled = true;
                        menu_leaderboard.GetComponent<Image>().enabled = true;
                        menu_proskater.GetComponent<Image>().enabled = true;
                        menu_multiplayer.GetComponent<Image>().enabled = true;
                        menu_options.GetComponent<Image>().enabled = true;

                        canNavigate = true;
                    }
                    else
                    {
                        // Both flags are cleared before choosing, so only the position-5 branch
                        // leaves customMode set when the level select scene opens.
                        customMode = false;
                        Progress.EnBedaineActivated = false;
                        if (menuPosition == 1) //ADVENTURE
                        {
                            SceneManager.LoadScene("Scenes/LevelSelect");
                        }
                        else if (menuPosition == 2) //HOME RUN
                        {
                            SceneManager.LoadScene("Scenes/HomeRunLevelSelect");
                        }
                        else if (menuPosition == 3) //PRO SKATER
                        {
                            SceneManager.LoadScene("Scenes/Skate");
                        }
                        else if (menuPosition == 4) //LEADERBOARD
                        {
                            SceneManager.LoadScene("Scenes/Leaderboard");
                        }
                        else if (menuPosition == 5) //CUSTOM LEVELS
                        {
                            customMode = true;
                            SceneManager.LoadScene("Scenes/LevelSelect");
                        }
                        else //OPTIONS
                        {
                            SceneManager.LoadScene("Scenes/Options");
                        }
                    }
                }

                //KEYBOARD
                if (canNavigate)
                {
                    // Arrows move the cursor only once navigation is enabled, so presses on the
                    // press-start screen do nothing.
                    if (Input.GetKeyDown("up") || Input.GetKeyDown("w"))
                    {
                        usingKeyboard = true;
                        menuPosition--;
                        SfxManager.SFX("pouet");
                    }
                    else if (Input.GetKeyDown("down") || Input.GetKeyDown("s"))
                    {
                        usingKeyboard = true;
                        menuPosition++;
                        SfxManager.SFX("pouet");
                    }
                }


                //JOYSTICK
                if (!usingKeyboard && canNavigate && InputManager.Get("Up"))
                {
                    menuPosition--;
                    SfxManager.SFX("pouet");
                }
                else if (!usingKeyboard && canNavigate && InputManager.Get("Down"))
                {
                    menuPosition++;
                    SfxManager.SFX("pouet");
                }


                //KEYBOARD & JOYSTICK
                if (canNavigate)
                {
                    // Wrapping keeps menuPosition in 1..6: stepping up from 1 gives 0, which
                    // becomes 6; stepping down from 6 gives 7, which becomes 1.
                    if (menuPosition < 1)
                    {
                        menuPosition = 6;
                    }

                    if (menuPosition > 6)
                    {
                        menuPosition = 1;
                    }
                }

                //Highlighting the selected option
                if (menuPosition == 1)
                {
                    //Adventure
                    menu_adventure.GetComponent<Image>().color = Color.cyan;
                    // Each branch tints exactly one image cyan and the other five white, so only
                    // the current entry stands out; the tint is applied even before the entries
                    // are shown.
                    menu_homerun.GetComponent<Image>().color = Color.white;
                    menu_proskater.GetComponent<Image>().color = Color.white;
                    menu_leaderboard.GetComponent<Image>().color = Color.white;
                    menu_multiplayer.GetComponent<Image>().color = Color.white;
                    menu_options.GetComponent<Image>().color = Color.white;
                }
                else if (menuPosition == 2)
                {
                    //Home Run
                    menu_adventure.GetComponent<Image>().color = Color.white;
                    menu_homerun.GetComponent<Image>().color = Color.cyan;
                    menu_proskater.GetComponent<Image>().color = Color.white;
                    menu_leaderboard.GetComponent<Image>().color = Color.white;
                    menu_multiplayer.GetComponent<Image>().color = Color.white;
                    menu_options.GetComponent<Image>().color = Color.white;
                }
                else if (menuPosition == 3)
                {
                    //ProSkater
                    menu_adventure.GetComponent<Image>().color = Color.white;
                    menu_homerun.GetComponent<Image>().color = Color.white;
                    menu_proskater.GetComponent<Image>().color = Color.cyan;
                    menu_leaderboard.GetComponent<Image>().color = Color.white;
                    menu_multiplayer.GetComponent<Image>().color = Color.white;
                    menu_options.GetComponent<Image>().color = Color.white;
                }
                else if (menuPosition == 4)
                {
                    //Leaderboard
                    menu_adventure.GetComponent<Image>().color = Color.white;
                    menu_homerun.GetComponent<Image>().color = Color.white;
                    menu_proskater.GetComponent<Image>().color = Color.white;
                    menu_leaderboard.GetComponent<Image>().color = Color.cyan;
                    menu_multiplayer.GetComponent<Image>().color = Color.white;
                    menu_options.GetComponent<Image>().color = Color.white;
                }
                else if (menuPosition == 5)
                {
                    //Multiplayer
                    menu_adventure.GetComponent<Image>().color = Color.white;
                    menu_homerun.GetComponent<Image>().color = Color.white;
                    menu_proskater.GetComponent<Image>().color = Color.white;
                    menu_leaderboard.GetComponent<Image>().color = Color.white;
                    menu_multiplayer.GetComponent<Image>().color = Color.cyan;
                    menu_options.GetComponent<Image>().color = Color.white;
                }
                else
                {
                    //Options
                    menu_adventure.GetComponent<Image>().color = Color.white;
                    menu_homerun.GetComponent<Image>().color = Color.white;
                    menu_proskater.GetComponent<Image>().color = Color.white;
                    menu_leaderboard.GetComponent<Image>().color = Color.white;
                    menu_multiplayer.GetComponent<Image>().color = Color.white;
                    menu_options.GetComponent<Image>().color = Color.cyan;
                }
            }
        }
    }//Fin update

    /// <summary>
    /// Blinks the prompt on the fixed-step clock: wait values 1..59 keep the full 4x scale, 60..89
    /// squash X to 0 so the prompt vanishes, and the step that reaches 90 resets wait to 0. At the
    /// default 0.02 s step that is about 1.2 s shown and 0.6 s hidden.
    /// </summary>
    void FixedUpdate()
    {
        // Runs only once the menu is unlocked, so the prompt keeps its scene scale until then.
        if (canMenu)
        {
            wait++;

            if (wait < 60)
            {
                pressStart.transform.localScale = new Vector3(4f, 4f, 1f);
            }
            else if (wait >= 60 && wait < 90)
            {
                pressStart.transform.localScale = new Vector3(0, 4f, 1f);
            }
            else
            {
                wait = 0;
            }
        }
    }

}
