/*
 * Stage picker for the three home-run stages. Update moves currentStage with keyboard or
 * controller input, wraps it into the range 1 to 3, and on confirm loads the matching HomeRun
 * scene. FixedUpdate shows the matching sprite and makes it blink. currentStage is static, so the
 * cursor keeps its place when this scene is opened again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    public Sprite stage1;
    public Sprite stage2;
    public Sprite stage3;

    public static int currentStage = 1;
    public SpriteRenderer selection;

    /// <summary>
    /// After any keyboard press, controller Left/Right is ignored for the rest of the scene.
    /// </summary>
    public bool usingKeyboard;

    public int waitFlash;

    // Start is called before the first frame update
    void Start()
    {
        usingKeyboard = false;
        waitFlash = 0;
        selection = GameObject.Find("/selection").GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("d") || Input.GetKeyDown("right"))
        {
            SfxManager.SFX("pouet");
            currentStage++;
            usingKeyboard = true;
        }

        if (Input.GetKeyDown("a") || Input.GetKeyDown("left"))
        {
            SfxManager.SFX("pouet");
            currentStage--;
            usingKeyboard = true;
        }

        //for controllers
        if (!usingKeyboard)
        {
            if(InputManager.Get("Right"))
            {
                SfxManager.SFX("pouet");
                currentStage++;
            }

            if(InputManager.Get("Left"))
            {
                SfxManager.SFX("pouet");
                currentStage--;
            }
        }

        // Wrapping runs after all input, so a press from 3 to 4 becomes 1, and a press from 1 to 0
        // becomes 3, before the confirm check reads the value.
        if (currentStage < 1)
        {
            currentStage = 3;
        }

        if (currentStage > 3)
        {
            currentStage = 1;
        }

        if (Input.GetKeyDown("escape") || InputManager.Get("Back"))
        {
            SceneManager.LoadScene("Scenes/TitleScreen");
        }

        if (Input.GetKeyDown("return") || InputManager.Get("Valid"))
        {
            if (currentStage == 1)
                SceneManager.LoadScene("Scenes/HomeRun");

            if (currentStage == 2)
            {
                selection.sprite = stage2;
                SceneManager.LoadScene("Scenes/HomeRun2");
            }

            if (currentStage == 3)
                SceneManager.LoadScene("Scenes/HomeRun3");
            
        }
    }

    void FixedUpdate()
    {
        if (currentStage == 1)
        {
            selection.sprite = stage1;
        }
        if (currentStage == 2)
        {
            selection.sprite = stage2;
        }
        if (currentStage == 3)
        {
            selection.sprite = stage3;

        }

        // Blink cycle: while waitFlash is 1 to 3 the sprite is hidden, and from 4 to 7 it is
        // shown. At 8 the counter resets to 0 without changing visibility, then increments to 1.
        // In the steady state that gives 3 hidden and 5 shown steps out of every 8.
        if (waitFlash < 4)
        {
            selection.enabled = false;
        }
        else
        if (waitFlash >= 4 && waitFlash < 8)
        {
            selection.enabled = true;
        }
        else
        {
            waitFlash = 0;
        }

        waitFlash++;

    }
}
