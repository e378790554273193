/*
 * Runs one home-run stage. Start resets the static flags and counters, which outlive scene loads,
 * then lays out distance signs and sets the player at rest. While the player touches an
 * Enemy-tagged or Damager-layer object, each fixed step adds a growing impulse. Once HomeRunOver
 * is set (Timer sets it when time runs out) and the player is past x = 0, WaitForResult waits for
 * the body to settle, then sets itsOver and the score. Update then shows the retry menu and entry
 * form, and Submit posts the score and opens the Leaderboard scene on the matching board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeRunManager : MonoBehaviour
{
    /// <summary>
    /// These statics are read and written by other scripts, and they keep their values across scene
    /// loads, which is why Start sets each one again.
    /// </summary>
    public static int damageReceived = 0;
    public static bool CurrentlyInHomeRun = false;
    public static bool HomeRunOver = false;

    public static bool canGetDamage = false;
    /// <summary>
    /// Scales how fast the contact damage grows: with 4, each step in contact adds 0.25 to the
    /// vertical total and about 0.18 to the horizontal total.
    /// </summary>
    public static float damageIntensity = 4f;
    public static float newVelX = 0f;
    public static float newVelY = 0f;
    public static float finalDamageX = 0f;
    public static float finalDamageY = 0f;
    public Sprite sign_sprite;

    public Rigidbody2D player;
    public bool CoroutineRunning;
    public GameObject distanceSign;
    public GameObject heroCrash;
    public static bool itsOver = false;

    public bool displayedMenuResult;

    public static GameObject leaderboard_form;
    public static Text nickname;

    public GameObject form;

    /// <summary>
    /// Counts fixed steps until HomeRunOver is set; FixedUpdate quits the application once the
    /// count passes 1300.
    /// </summary>
    public int AntiCheatEngine;

    void Start()
    {
        //#easter-egg removal
        LevelSetup.CurrentlyEnBedaine = false;
        Progress.EnBedaineActivated = false;

        //Extra Jump removal
        Movement.extraJumpsValue = 1;
        Movement.jumpCount = 0;

        // No HP
        Health.HP = 999999;

        GroundCheck.isGrounded = false;

        AntiCheatEngine = 0;
        Boss.BossDead = false;

        damageReceived = 0;
        CurrentlyInHomeRun = true;
        itsOver = false;
        HomeRunOver = false;

        CoroutineRunning = false;
        canGetDamage = false;

        newVelX = 0f;
        finalDamageX = 0f;
        finalDamageY = 0f;
        newVelY = 0f;

        // Template sign cloned by CreateSigns, so it must be found before CreateSigns runs at the
        // end of Start.
        distanceSign = GameObject.Find("/Signs/SignDemo");

        player.velocity = new Vector2(newVelX, newVelY);

        ScoreCalculator.score = 0;

        form.SetActive(false);
        heroCrash.SetActive(false);

        CreateSigns();
    }

    /// <summary>
    /// Enter and Stay both set the flag from the current contact: true for an Enemy tag or the
    /// Damager layer, false for a contact with any other collider.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Enemy" || col.gameObject.layer == LayerMask.NameToLayer("Damager"))
        {
            canGetDamage = true;
        }
        else
        {
            canGetDamage = false;
        }
    }

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "Enemy" || col.gameObject.layer == LayerMask.NameToLayer("Damager"))
        {
            canGetDamage = true;
        }
        else
        {
            canGetDamage = false;
        }
    }

    /// <summary>
    /// Leaving any collider clears the flag.
    /// </summary>
    void OnCollisionExit2D(Collision2D other)
    {
        canGetDamage = false;
    }

    private void FixedUpdate()
    {
        // The counter stops once the run is over; at Unity's default 0.02 s fixed step, 1300 steps
        // is 26 seconds.
        if (!HomeRunOver) AntiCheatEngine++;
        if (AntiCheatEngine > 1300) Application.Quit();

        if (canGetDamage)
        {
            // Only Start resets these totals, so each step in contact pushes harder than the last:
            // after 10 steps the impulse is about (1.82, 2.5).
            finalDamageY += damageIntensity / 16;
            finalDamageX += damageIntensity / 22;

            damageReceived++;

            // A new Urgh starts on every fixed step spent in contact.
            StartCoroutine(Urgh());
        }
    }

    /// <summary>
    /// Takes control away from the player for one physics step while the accumulated impulse is
    /// applied to Movement.rb.
    /// </summary>
    IEnumerator Urgh()
    {
        Movement.playerCanMove = false;
        Movement.rb.AddForce(new Vector2(finalDamageX, finalDamageY), ForceMode2D.Impulse);

        yield return new WaitForFixedUpdate();

        Movement.playerCanMove = true;
    }



    void Update()
    {
        if (Input.GetKeyDown("escape") || InputManager.Get("Back"))
        {
            SceneManager.LoadScene("Scenes/HomeRunLevelSelect");
        }

        float xPlayerPos = player.gameObject.transform.position.x;

        if (HomeRunOver) Destroy(GameObject.Find("/Grid/Collider Until Launch"));

        // With the run over and the player past the origin, this plays the death animation and
        // locks movement. CoroutineRunning makes sure the result wait starts only once.
        if (xPlayerPos > 0 && HomeRunOver == true)
        {
            player.gameObject.GetComponent<Animator>().SetBool("isDead", true);
            Movement.playerCanMove = false;

            if (!CoroutineRunning)
            {
                StartCoroutine(WaitForResult(player));
            }

            // heroCrash shows while the body moves right faster than 1.5 with exactly zero
            // vertical velocity.
            if (player.velocity.x > 1.5f && player.velocity.y == 0)
            {
                heroCrash.SetActive(true);
            }
            else
            {
                heroCrash.SetActive(false);
            }

            HomeRunOver = true;
        }

        // displayedMenuResult makes this run once per scene: after WaitForResult sets itsOver, it
        // enables the retry menu images and the nickname form.
        if (itsOver && !displayedMenuResult)
        {
            Health.deathMenuNavigation = true;

            LevelRetry.menu_retry.GetComponent<Image>().enabled = true;
            LevelRetry.menu_titlescreen.GetComponent<Image>().enabled = true;
            LevelRetry.menu_background.GetComponent<Image>().enabled = true;

            form.SetActive(true);

            displayedMenuResult = true;
        }
    }

    IEnumerator WaitForResult(Rigidbody2D player)
    {
        CoroutineRunning = true;

        // Polls each physics step until both conditions hold: horizontal velocity is at most 0.08,
        // and the body is at y = -1 or below.
        while (player.velocity.x > 0.08f || player.gameObject.transform.position.y > -1)
        {
            yield return new WaitForFixedUpdate();
        }

        itsOver = true;

        float xPlayerPos = player.gameObject.transform.position.x;
        xPlayerPos.ToString("F1");

        // The final score is the raw x position at rest. ScoreCalculator also writes this static
        // once after itsOver, and clamps negative positions to 0 when it does.
        ScoreCalculator.score = xPlayerPos;

        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// Places 665 clones under /Signs at local x = 20, 40, …, 13300, each labelled with its own
    /// distance.
    /// </summary>
    void CreateSigns()
    {
    	for (int i = 1; i <= 665; i++)
    	{
    		GameObject sign = Instantiate(distanceSign, new Vector3((i * 20), 0, 0), Quaternion.identity);
    		sign.transform.SetParent(GameObject.Find("/Signs").transform);

            sign.transform.localPosition = new Vector3((i * 20), 0, -1);
    		sign.GetComponentInChildren<TextMeshPro>().text = (i * 20).ToString();
    	}
    }

	public void Submit(){
		// Uploads whatever ScoreCalculator.score holds at the moment of the call.
		StartCoroutine(Upload(ScoreCalculator.score));
	}

	// Submits the score to the online leaderboard
	public IEnumerator Upload(float finalScore){
	leaderboard_form = GameObject.Find("/UI/LeaderboardForm/InputField/Text");
	nickname = leaderboard_form.GetComponent<Text>();

	// With an empty nickname, nothing is sent and the form stays as it was.
	if(nickname.text != ""){
		GameObject button_form = GameObject.Find("/UI/LeaderboardForm/Button/Text");
		Text errorText = GameObject.Find("/UI/LeaderboardForm/Text").GetComponent<Text>();
		Text textButton = button_form.GetComponent<Text>();

		textButton.text = "Sending...";

		string sceneUrl = "";

		// The active scene name picks board 1, 2 or 3; no other scene name sets a URL.
		if (SceneManager.GetActiveScene().name == "HomeRun"){
			// The nickname is URL-escaped, and the score is formatted with the invariant culture,
			// so the decimal separator is '.' whatever the player's locale.
			sceneUrl = "https://leaderboard.example/game_HomeRun_Leaderboard.php?homerun=1&post=1&username=" + UnityWebRequest.EscapeURL(nickname.text) + "&score=" + finalScore.ToString(CultureInfo.InvariantCulture);
		}else if (SceneManager.GetActiveScene().name == "HomeRun2"){
			sceneUrl = "https://leaderboard.example/game_HomeRun_Leaderboard.php?homerun=2&post=1&username=" + UnityWebRequest.EscapeURL(nickname.text) + "&score=" + finalScore.ToString(CultureInfo.InvariantCulture);
		}else if (SceneManager.GetActiveScene().name == "HomeRun3"){
			sceneUrl = "https://leaderboard.example/game_HomeRun_Leaderboard.php?homerun=3&post=1&username=" + UnityWebRequest.EscapeURL(nickname.text) + "&score=" + finalScore.ToString(CultureInfo.InvariantCulture);
		}

	using (UnityWebRequest www = UnityWebRequest.Get(sceneUrl)){
	yield return www.SendWebRequest();
	// On failure the button shows the error and the coroutine stops, which leaves the form in
	// place so it can be submitted again.
	if (www.result != UnityWebRequest.Result.Success){
		textButton.text = "Error :(";
		yield break;
	}

	errorText.text = "";
	textButton.text = "Success :)";
	}

	yield return new WaitForSeconds(2f);

	// Sets the static that Leaderboard reads in its Start, so that scene opens on the board that
	// was just posted to.
	if (SceneManager.GetActiveScene().name == "HomeRun"){
		Leaderboard.whichLeaderboard = 1;
	}
	if (SceneManager.GetActiveScene().name == "HomeRun2"){
		Leaderboard.whichLeaderboard = 2;
	}
	if (SceneManager.GetActiveScene().name == "HomeRun3"){
		Leaderboard.whichLeaderboard = 3;
	}
	SceneManager.LoadScene("Scenes/Leaderboard");
	}
	}
}
