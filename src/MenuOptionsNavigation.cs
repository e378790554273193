/*
 * Runs the options screen. A cursor over three rows (volume, erase save, back) wraps at both ends
 * and highlights the current row in cyan. Choosing erase opens a yes/no box, and while
 * confirmingDelete is set, every input goes to that box instead. The static menuOptionPosition is
 * also read by VolumeControl, which adjusts volume only while row 1 is selected. Leaving by back
 * or escape saves the options before loading the title screen.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class MenuOptionsNavigation : MonoBehaviour
{
    /// <summary>
    /// Row index from 1 to 3: 1 is volume, 2 is erase save, 3 is back. It is static so
    /// VolumeControl can check it.
    /// </summary>
    public static int menuOptionPosition;
    /// <summary>
    /// Box index: 1 is yes and 2 is no. It is forced to 2 every frame the box is closed, so the box
    /// always opens on "no".
    /// </summary>
    public static int menuDeletePosition;
    public bool usingKeyboard;
    public SpriteRenderer menu_volume;
    public SpriteRenderer menu_save;
    public SpriteRenderer menu_back;

    public GameObject menuSave_confirmBox;
    public SpriteRenderer menuSave_areYouSure;
    public SpriteRenderer menuSave_yes;
    public SpriteRenderer menuSave_no;
    public SpriteRenderer menuSave_background;

    public bool confirmingDelete;
    void Start()
    {
        confirmingDelete = false;
        menuOptionPosition = 1;
        menuDeletePosition = 2;
        usingKeyboard = false;
    }

    void Update()
    {
        if (!confirmingDelete)
        {
            // Resetting the box cursor here is what makes "no" the default each time the box
            // opens.
            menuDeletePosition = 2;
            if (Input.GetKeyDown("down") || Input.GetKeyDown("s"))
            {
                usingKeyboard = true;
                SfxManager.SFX("pouet");
                menuOptionPosition += 1;
            }

            if (Input.GetKeyDown("up") || Input.GetKeyDown("w"))
            {
                usingKeyboard = true;
                SfxManager.SFX("pouet");
                menuOptionPosition -= 1;
            }

            // Controller up/down works only until the first keyboard up/down press, which sets
            // usingKeyboard for the rest of the scene.
            if (!usingKeyboard && InputManager.Get("Down"))
            {
                SfxManager.SFX("pouet");
                menuOptionPosition += 1;

            }

            if (!usingKeyboard && InputManager.Get("Up"))
            {
                SfxManager.SFX("pouet");
                menuOptionPosition -= 1;
            }

            // Wraps in both directions. Down from row 3 gives 4, which becomes 1, and up from row
            // 1 gives 0, which becomes 3.
            if (menuOptionPosition > 3)
            {
                menuOptionPosition = 1;
            }
            if (menuOptionPosition < 1)
            {
                menuOptionPosition = 3;
            }

            if (menuOptionPosition == 1)
            {
                menu_volume.GetComponent<SpriteRenderer>().color = Color.cyan;
                menu_save.GetComponent<SpriteRenderer>().color = Color.white;
                menu_back.GetComponent<SpriteRenderer>().color = Color.white;
            }
            else if (menuOptionPosition == 2)
            {
                menu_volume.GetComponent<SpriteRenderer>().color = Color.white;
                menu_save.GetComponent<SpriteRenderer>().color = Color.cyan;
                menu_back.GetComponent<SpriteRenderer>().color = Color.white;
            }
            else if (menuOptionPosition == 3)
            {
                menu_volume.GetComponent<SpriteRenderer>().color = Color.white;
                menu_save.GetComponent<SpriteRenderer>().color = Color.white;
                menu_back.GetComponent<SpriteRenderer>().color = Color.cyan;
            }


            if (Input.GetKeyDown("space") || Input.GetKeyDown("return") || InputManager.Get("Valid") || InputManager.Get("Start"))
            {
                // Row 1 does nothing on confirm, because its value is changed by holding
                // left/right instead.
                if (menuOptionPosition == 2)
                {
                    SfxManager.SFX("pouet");
                    DisplayConfirmation();
                    // The box takes input from the next frame on, because this frame already ran
                    // the first branch. The same key press is therefore not read again as a
                    // choice.
                    confirmingDelete = true;
                }
                if (menuOptionPosition == 3)
                {
                    GameData.SaveOptions();
                    SceneManager.LoadScene("Scenes/TitleScreen");
                }
            }

            if (Input.GetKeyDown("escape") || InputManager.Get("Back"))
            {
                // Escape saves options just like the back row does.
                GameData.SaveOptions();
                SceneManager.LoadScene("Scenes/TitleScreen");
            }
        } else
        {
            if (Input.GetKeyDown("down") || Input.GetKeyDown("s"))
            {
                SfxManager.SFX("pouet");
                menuDeletePosition += 1;
            }

            if (Input.GetKeyDown("up") || Input.GetKeyDown("w"))
            {
                usingKeyboard = true;
                SfxManager.SFX("pouet");
                menuDeletePosition -= 1;
            }

            if (!usingKeyboard && InputManager.Get("Down"))
            {
                SfxManager.SFX("pouet");
                menuDeletePosition += 1;

            }

            if (!usingKeyboard && InputManager.Get("Up"))
            {
                SfxManager.SFX("pouet");
                menuDeletePosition -= 1;
            }

            // Only two choices, so any step off either end wraps to the other.
            if (menuDeletePosition > 2)
            {
                menuDeletePosition = 1;
            }
            if (menuDeletePosition < 1)
            {
                menuDeletePosition = 2;
            }

            if (menuDeletePosition == 1)
            {
                menuSave_yes.GetComponent<SpriteRenderer>().color = Color.cyan;
                menuSave_no.GetComponent<SpriteRenderer>().color = Color.white;
            }
            else if (menuDeletePosition == 2)
            {
                menuSave_yes.GetComponent<SpriteRenderer>().color = Color.white;
                menuSave_no.GetComponent<SpriteRenderer>().color = Color.cyan;
            }


            if (Input.GetKeyDown("space") || Input.GetKeyDown("return") || InputManager.Get("Valid") || InputManager.Get("Start"))
            {
                if (menuDeletePosition == 1)
                {
                    // Erasing deletes the save file next to the game data, if it exists, and then
                    // clears the four level flags in memory so the change applies at once. The
                    // skin flag is left unchanged.
                    if (File.Exists(Application.dataPath + "/save.dames"))
                    {
                        File.Delete(Application.dataPath + "/save.dames");
                    }
                    Progress.Level1Completed = false;
                    Progress.Level2Completed = false;
                    Progress.Level3Completed = false;
                    Progress.Level4Completed = false;
                    SfxManager.SFX("thwompDames");
                    HideConfirmation();
                    confirmingDelete = false;
                } else
                {
                    SfxManager.SFX("pouet");
                    HideConfirmation();
                    confirmingDelete = false;
                }
            }

            // Escape closes only the box. The next frame returns to the three-row menu with the
            // cursor where it was.
            if (Input.GetKeyDown("escape") || InputManager.Get("Back"))
            {
                HideConfirmation();
                confirmingDelete = false;
            }
        }


    }

    void DisplayConfirmation()
    {
        menuSave_confirmBox.SetActive(true);
    }
    void HideConfirmation()
    {
        menuSave_confirmBox.SetActive(false);
    }

}
