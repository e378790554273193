/*
 * Runs the endless skate mode: Start resets the shared static state and hides the usual HUD,
 * FixedUpdate raises speed, adds distance score and tracks stalling and falling while the run
 * lasts, and once Deady is true it runs a single crash sequence. Update handles quitting, wraps
 * the player back along x and starts the delayed end screen. Submit sends scoreDistance to an
 * online leaderboard and opens the leaderboard scene on success. Most of the state is static, so
 * SkateRamp and SkateWheel read it directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class Skate : MonoBehaviour
{

    /// <summary>
    /// Set true in Start and false when the player leaves with escape or Back.
    /// </summary>
    public static bool currentlyInSkate = false;

    public bool SkateStarted;
    public static float SkateSpeed = 1.25f;
    /// <summary>
    /// Once true, FixedUpdate stops scoring and runs the crash branch, and Update starts the end
    /// screen.
    /// </summary>
    public static bool Deady = false;
    public GameObject player;
    public GameObject skateHitbox;
    public GameObject UpperHitbox;
    public GameObject SkateAlone;
    public static GameObject SkateCrash;
    public GameObject Crash;
    public bool triggerCollision;
    /// <summary>
    /// Step counter that paces the time-based score.
    /// </summary>
    public static int waitForScoreUp;
    public static int scoreDistance;
    /// <summary>
    /// Counts consecutive fixed steps in which the player's x velocity is below 0.1.
    /// </summary>
    public static int prepareToDie;
    public static bool displayedMenuResult;
    public static bool isDamaged;
    public static bool isFalling;
    public float lastFramePositionY;


    // leaderboard variables

    public static GameObject leaderboard_form;
    public static Text nickname;

    public GameObject form;


    /// <summary>
    /// Every static here keeps its value across scene loads, so each one is reset before a new run
    /// begins.
    /// </summary>
    void Start()
    {
        LevelSetup.CurrentlyEnBedaine = false;
        Progress.EnBedaineActivated = false;
        Movement.extraJumpsValue = 1;
        currentlyInSkate = true;
        player.GetComponent<EdgeCollider2D>().enabled = false;
        Health.HP = 1;
        Health.deathMenuNavigation = false;
        Movement.playerCanMove = true;
        SkateStarted = true;
        SkateSpeed = 1.25f;
        waitForScoreUp = 0;
        Deady = false;
        isDamaged = false;
        displayedMenuResult = false;
        isFalling = false;
        triggerCollision = false;
        lastFramePositionY = 0;
        prepareToDie = 0;
        scoreDistance = 0;
        GameObject.Find("/UI/Health").GetComponent<Canvas>().enabled = false;
        GameObject.Find("/UI/Timer").GetComponent<Canvas>().enabled = false;
        GameObject.Find("/UI/Level").GetComponent<Canvas>().enabled = false;
    }

    void FixedUpdate()
    {

        if (!Deady)
        {
            // Speed grows by 0.0005 each fixed step, so after 1000 steps it is 1.25 + 0.5 = 1.75.
            SkateSpeed = SkateSpeed + 0.0005f;

            if (SkateRamp.onRamp)
            {
                // Riding a ramp adds one point every step, on top of the timed point below.
                scoreDistance = scoreDistance + 1;
                Crash.SetActive(true);
            }
            else
            {
                Crash.SetActive(false);
            }


            // The counter climbs 0..7, and at 7 it scores and drops to -1; the increment below
            // brings it back to 0, so one point is added every 8 steps.
            if (waitForScoreUp >= 7)
            {
                scoreDistance = scoreDistance + 1;
                waitForScoreUp = -1;
            }

            waitForScoreUp = waitForScoreUp + 1;

            if (Movement.rb.velocity.x < 0.1)
            {
                prepareToDie = prepareToDie + 1;
            }
            else
            {
                prepareToDie = 0;
            }

            // isDamaged is true only on the 21st consecutive slow step, and the counter restarts,
            // so a long stall pulses it once every 21 steps.
            if (prepareToDie > 20)
            {
                isDamaged = true;
                prepareToDie = 0;

            }
            else
            {
                isDamaged = false;
            }

            // The stored y changes only when the player moves vertically, so isFalling keeps its
            // last value while y stays the same.
            if (lastFramePositionY != player.transform.position.y)
            {
                if (lastFramePositionY > player.transform.position.y)
                {
                    isFalling = true;
                }
                else
                {
                    isFalling = false;
                }

                lastFramePositionY = player.transform.position.y;
            }
        }
        else
        {
            // triggerCollision makes the crash setup run once even though Deady stays true on
            // later steps.
            if (triggerCollision == false)
            {
                isDamaged = false;
                isFalling = false;
                prepareToDie = 0;
                // Detaching the camera stops it following the player, so RotateSkate can pan it on
                // its own.
                Movement.playerCamera.transform.parent = null;
                player.GetComponent<EdgeCollider2D>().enabled = true;
                skateHitbox.SetActive(false);
                UpperHitbox.SetActive(false);
                SkateAlone.SetActive(true);
                // Unparented and made non-kinematic, the board flies off under the impulse;
                // AddForce takes a Vector2 here, so the z of -90 is dropped.
                SkateAlone.transform.parent = null;
                LevelComplete.fixBackground = true;
                SkateAlone.GetComponent<Rigidbody2D>().isKinematic = false;
                SkateAlone.GetComponent<Rigidbody2D>().AddForce(new Vector3(-20, 40, -90), ForceMode2D.Impulse);
                StartCoroutine(RotateSkate());
                GameObject.Find("/MapObject").SetActive(false);
                triggerCollision = true;
            }
        }
    }


    void Update()
    {

        if (Input.GetKeyDown("escape") || InputManager.Get("Back") == true)
        {
            currentlyInSkate = false;
            SceneManager.LoadScene("Scenes/TitleScreen");
        }


        // Wraps the player from past x 596 back to x 20 and keeps y.
        if (player.transform.position.x > 596)
        {
            player.transform.position = new Vector2(20, player.transform.position.y);
        }

        

        if (Deady == true)
        {
            if (displayedMenuResult == false)
            {
                StartCoroutine(DisplayEndScreen());
            }
        }
    }

    /// <summary>
    /// Waits 2.5 s, then shows the retry, title and background images and the leaderboard form, and
    /// allows death-menu navigation.
    /// </summary>
    IEnumerator DisplayEndScreen()
    {


        yield return new WaitForSeconds(2.5f);
        Health.deathMenuNavigation = true;
        LevelRetry.menu_retry.GetComponent<Image>().enabled = true;
        LevelRetry.menu_titlescreen.GetComponent<Image>().enabled = true;
        LevelRetry.menu_background.GetComponent<Image>().enabled = true;
        form.SetActive(true);
        displayedMenuResult = true;
        yield return null;
    }

    /// <summary>
    /// Over 60 fixed steps, the board turns 600 degrees, the player 240 degrees, and the camera
    /// moves 7.8 units left.
    /// </summary>
    IEnumerator RotateSkate()
    {

        for (int i = 0; i < 60; i++)
        {
            SkateAlone.transform.Rotate(new Vector3(0, 0, 10));
            Movement.rb.gameObject.transform.Rotate(new Vector3(0, 0, 4));
            Movement.playerCamera.gameObject.transform.Translate(new Vector3(-0.13f, 0, 0));
            yield return new WaitForFixedUpdate();
        }
        yield return null;
    }

    /// <summary>
    /// The integer distance score is widened to float for Upload.
    /// </summary>
    public void Submit()
    {

        StartCoroutine(Upload(scoreDistance));
    }

    /// <summary>
    /// Reads the nickname from the form's input text; if it is empty, nothing is sent.
    /// </summary>
    public IEnumerator Upload(float finalScore)
    {
        leaderboard_form = GameObject.Find("/UI/LeaderboardForm/InputField/Text");
        nickname = leaderboard_form.GetComponent<Text>();


        if (nickname.text != "")
        {
            GameObject currentTextButton = GameObject.Find("/UI/LeaderboardForm/Button/Text");
            Text errorText = GameObject.Find("/UI/LeaderboardForm/Text").GetComponent<Text>();
            Text textButton = currentTextButton.GetComponent<Text>();
            textButton.text = "Sending...";


            // The nickname is URL-escaped, and a whole-number float prints without decimals, so 42
            // is sent as "42".
            string post_url = "https://scores.example/skate_leaderboard.php?post=1&username=" + UnityWebRequest.EscapeURL(nickname.text) + "&score=" + finalScore.ToString();


            using (UnityWebRequest www = UnityWebRequest.Get(post_url))
            {

                yield return www.SendWebRequest();
                // On failure, the button shows an error and the coroutine stops, so the scene
                // stays open.
                if (www.result != UnityWebRequest.Result.Success)
                {
                    textButton.text = "Error :(";
                    yield break;
                }
                errorText.text = "";
                textButton.text = "Success :)";

            }

            // After a success, waits 2 s, selects leaderboard 4 and loads the leaderboard scene.
            yield return new WaitForSeconds(2);
            Leaderboard.whichLeaderboard = 4;
            SceneManager.LoadScene("Scenes/Leaderboard");

        }



    }
}
