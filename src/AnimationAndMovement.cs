/*
 * Drives the level-select map: the player sprite stands on one of five slots along a row, and the
 * chosen slot decides which level scene is loaded. Start reads the shared Progress state to place
 * the sprite, show earned medals and pick the hero skin. Update then handles back, skin toggling,
 * left/right moves and confirm each frame. Every move runs the same clamp-and-unlock checks, and
 * only a move that survives them plays the move sound and calls UpdatePosition. Keyboard and
 * InputManager moves are separate paths, and the usingKeyboard flag switches between them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimationAndMovement : MonoBehaviour
{
    public Animator player_anim;
    public GameObject player_go;
    /// <summary>
    /// Slot index from 0 to 4. Slot 0 opens no level, and slots 1 to 4 map to scenes Level1 to
    /// Level4. Start rebuilds it from Progress.LastLevelLaunched, so any stale value is replaced on
    /// entry.
    /// </summary>
    public static int levelSelectPosition;
    /// <summary>
    /// Set by the first keyboard left/right press and never cleared in this script. From then on,
    /// the InputManager Left/Right branches are skipped for the rest of the scene.
    /// </summary>
    public bool usingKeyboard;
    public RuntimeAnimatorController Hero;
    public RuntimeAnimatorController HeroEnBedaine;
    /// <summary>
    /// Reset to true at each move, then cleared by any clamp. It gates both the sound and the
    /// sprite move, so a blocked move leaves the sprite and the slot exactly as they were.
    /// </summary>
    public bool okToSound = true;

    void Start()
    {
        // Clears the mode flags left over from multiplayer, home run or boss play, since reaching
        // this map means none of them still applies.
        Multiplayer.inMultiplayer = false;
        HomeRunManager.CurrentlyInHomeRun = false;
        BossLauncher.BossCheckpointReached = false;
        usingKeyboard = false;
        player_anim.SetBool("isMoving", true);

        // Puts the sprite back on the slot of the last launched level. X grows by 4 per slot,
        // starting at -8, so level 3 gives x = 4.
        if (Progress.LastLevelLaunched == 0)
        {
            player_go.transform.position = new Vector2(-8f, 0.815f);
            levelSelectPosition = 0;
        }
        else if (Progress.LastLevelLaunched == 1)
        {
            player_go.transform.position = new Vector2(-4f, 0.815f);
            levelSelectPosition = 1;
        }
        else if (Progress.LastLevelLaunched == 2)
        {
            player_go.transform.position = new Vector2(0f, 0.815f);
            levelSelectPosition = 2;
        }
        else if (Progress.LastLevelLaunched == 3)
        {
            player_go.transform.position = new Vector2(4f, 0.815f);
            levelSelectPosition = 3;
        }
        else
        {
            player_go.transform.position = new Vector2(8f, 0.815f);
            levelSelectPosition = 4;
        }

        // Each medal sprite stays hidden unless its level is recorded as completed. The objects
        // are found by absolute hierarchy path, so renaming them in the scene breaks the lookup.
        if (Progress.Level1Completed)
        {
            GameObject.Find("/Medals/Medal1").GetComponent<SpriteRenderer>().enabled = true;
        }
        if (Progress.Level2Completed)
        {
            GameObject.Find("/Medals/Medal2").GetComponent<SpriteRenderer>().enabled = true;
        }
        if (Progress.Level3Completed)
        {
            GameObject.Find("/Medals/Medal3").GetComponent<SpriteRenderer>().enabled = true;
        }
        if (Progress.Level4Completed)
        {
            GameObject.Find("/Medals/Medal4").GetComponent<SpriteRenderer>().enabled = true;
            // The skin choice applies only after level 4 is completed. It follows the saved
            // EnBedaineActivated flag, which Update toggles.
            if (!Progress.EnBedaineActivated)
            {
                GameObject.Find("/Player").GetComponent<Animator>().runtimeAnimatorController = Hero;
            }
            else
            {
                GameObject.Find("/Player").GetComponent<Animator>().runtimeAnimatorController = HeroEnBedaine;
            }
            // Set again on the newly assigned controller, so the walking animation carries over
            // after the swap.
            GameObject.Find("/Player").GetComponent<Animator>().SetBool("isMoving", true);
        }
    }

    void Update() {
        // Back leaves for the title screen without saving anything here.
        if (Input.GetKeyDown("escape") || InputManager.Get("Back"))
        {
            SceneManager.LoadScene("Scenes/TitleScreen");
        }

        // The shift prompt sprites are re-enabled or hidden every frame, so they track
        // Progress.Level4Completed even if it changes while this scene is open.
        if (Progress.Level4Completed)
        {
            GameObject.Find("/shift").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("/Square").GetComponent<SpriteRenderer>().enabled = true;
            // Flips the saved skin flag and swaps the controller to match. The new choice is
            // written to Progress, so the next Start restores it.
            if (Input.GetKeyDown("left shift") || InputManager.Get("L"))
            {
                if (Progress.EnBedaineActivated)
                {
                    Progress.EnBedaineActivated = false;
                    GameObject.Find("/Player").GetComponent<Animator>().runtimeAnimatorController = Hero;
                }
                else
                {
                    Progress.EnBedaineActivated = true;
                    GameObject.Find("/Player").GetComponent<Animator>().runtimeAnimatorController = HeroEnBedaine;
                }
                GameObject.Find("/Player").GetComponent<Animator>().SetBool("isMoving", true);
            }
        }
        else
        {
            GameObject.Find("/shift").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("/Square").GetComponent<SpriteRenderer>().enabled = false;
        }

        if (Input.GetKeyDown("left") || Input.GetKeyDown("a"))
        {
            usingKeyboard = true;
            okToSound = true;
            // Worked case: at slot 0, left gives -1, which is clamped back to 0 with okToSound
            // false, so nothing plays and nothing moves.
            levelSelectPosition -= 1;
            if (levelSelectPosition < 0)
            {
                levelSelectPosition = 0;
                okToSound = false;
            }
            if (levelSelectPosition > 4)
            {
                levelSelectPosition = 4;
                okToSound = false;
            }
            // Unlock rule: each uncompleted level caps the reachable slot at its own number. With
            // level 1 unfinished, a right press from slot 1 gives 2, which is clamped back to 1
            // and blocked.
            if (!Progress.Level1Completed && levelSelectPosition > 1)
            {
                levelSelectPosition = 1;
                okToSound = false;
            }
            if (!Progress.Level2Completed && levelSelectPosition > 2)
            {
                levelSelectPosition = 2;
                okToSound = false;
            }
            if (!Progress.Level3Completed && levelSelectPosition > 3)
            {
                levelSelectPosition = 3;
                okToSound = false;
            }

            // Sound and movement happen together, and only for a move that passed every clamp.
            if (okToSound)
            {
                GameObject.Find("/sfx/move").GetComponent<AudioSource>().PlayDelayed(0f);
                UpdatePosition(levelSelectPosition);
            }
        }

        if (Input.GetKeyDown("right")|| Input.GetKeyDown("d"))
        {
            usingKeyboard = true;
            okToSound = true;
            levelSelectPosition += 1;
            if (levelSelectPosition < 0)
            {
                levelSelectPosition = 0;
                okToSound = false;
            }
            if (levelSelectPosition > 4)
            {
                levelSelectPosition = 4;
                okToSound = false;
            }
            if (!Progress.Level1Completed && levelSelectPosition > 1)
            {
                levelSelectPosition = 1;
                okToSound = false;
            }
            if (!Progress.Level2Completed && levelSelectPosition > 2)
            {
                levelSelectPosition = 2;
                okToSound = false;
            }
            if (!Progress.Level3Completed && levelSelectPosition > 3)
            {
                levelSelectPosition = 3;
                okToSound = false;
            }

            if (okToSound)
            {
                GameObject.Find("/sfx/move").GetComponent<AudioSource>().PlayDelayed(0f);
                UpdatePosition(levelSelectPosition);
            }
        }

        // Controller left. It is honoured only while no keyboard move has happened in this scene,
        // and it applies the same clamps as the keyboard.
        if (!usingKeyboard && InputManager.Get("Left"))
        {
            okToSound = true;
            levelSelectPosition -= 1;
            if (levelSelectPosition < 0)
            {
                levelSelectPosition = 0;
                okToSound = false;
            }
            if (levelSelectPosition > 4)
            {
                levelSelectPosition = 4;
                okToSound = false;
            }
            if (!Progress.Level1Completed && levelSelectPosition > 1)
            {
                levelSelectPosition = 1;
                okToSound = false;
            }
            if (!Progress.Level2Completed && levelSelectPosition > 2)
            {
                levelSelectPosition = 2;
                okToSound = false;
            }
            if (!Progress.Level3Completed && levelSelectPosition > 3)
            {
                levelSelectPosition = 3;
                okToSound = false;
            }

            if (okToSound)
            {
                GameObject.Find("/sfx/move").GetComponent<AudioSource>().PlayDelayed(0f);
                UpdatePosition(levelSelectPosition);
            }
        }

        if (!usingKeyboard && InputManager.Get("Right"))
        {
            okToSound = true;
            levelSelectPosition += 1;
            if (levelSelectPosition < 0)
            {
                levelSelectPosition = 0;
                okToSound = false;
            }
            if (levelSelectPosition > 4)
            {
                levelSelectPosition = 4;
                okToSound = false;
            }
            if (!Progress.Level1Completed && levelSelectPosition > 1)
            {
                levelSelectPosition = 1;
                okToSound = false;
            }
            if (!Progress.Level2Completed && levelSelectPosition > 2)
            {
                levelSelectPosition = 2;
                okToSound = false;
            }
            if (!Progress.Level3Completed && levelSelectPosition > 3)
            {
                levelSelectPosition = 3;
                okToSound = false;
            }

            if (okToSound)
            {
                GameObject.Find("/sfx/move").GetComponent<AudioSource>().PlayDelayed(0f);
                UpdatePosition(levelSelectPosition);
            }
        }

        // Confirm loads the scene named after the slot, so slot 2 opens "Scenes/Level2". Slot 0
        // ignores confirm.
        if (Input.GetKeyDown("space") || Input.GetKeyDown("return") || InputManager.Get("Valid"))
        {
            if (levelSelectPosition > 0)
            {
                SceneManager.LoadScene("Scenes/Level" + levelSelectPosition);
            }
        }
    }

    /// <summary>
    /// The parameter hides the static field of the same name, so only the passed value is read. It
    /// uses the same slot-to-x table as Start, and any value outside 0 to 3 lands at x = 8.
    /// </summary>
    void UpdatePosition(int levelSelectPosition)
    {
        if (levelSelectPosition == 0)
        {
            player_go.transform.position = new Vector2(-8f, 0.815f);
            return;
        }
        else if (levelSelectPosition == 1)
        {
            player_go.transform.position = new Vector2(-4f, 0.815f);
            return;
        }
        else if (levelSelectPosition == 2)
        {
            player_go.transform.position = new Vector2(0f, 0.815f);
            return;
        }
        else if (levelSelectPosition == 3)
        {
            player_go.transform.position = new Vector2(4f, 0.815f);
            return;
        }
        else
        {
            player_go.transform.position = new Vector2(8f, 0.815f);
            return;
        }
    }
}
