/*
 * Shows the top scores of one of four online boards: boards 1 to 3 are the home-run stages, scored
 * in metres, and board 4 is the Skate board, scored in points. The static whichLeaderboard selects
 * the board. HomeRunManager sets it before loading this scene, and left/right input steps it with
 * wrap-around, each step starting a new GetLeaderboard. GetLeaderboard swaps the title sprite,
 * fetches the board as plain text and fills the name and score columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Leaderboard : MonoBehaviour

{
    /// <summary>
    /// Board index from 1 to 4; it is static so the value set by HomeRunManager survives the scene
    /// load.
    /// </summary>
    public static int whichLeaderboard = 1;
    Text board_name;
    Text board_score;

    GameObject leaderboard_ui;

    public Sprite stageTitle1;
    public Sprite stageTitle2;
    public Sprite stageTitle3;
    public Sprite stageTitle4;

    /// <summary>
    /// After any keyboard left/right press, controller Left/Right is ignored for the rest of the
    /// scene.
    /// </summary>
    public bool usingKeyboard;

    void Start()
    {
        usingKeyboard = false;
        StartCoroutine(GetLeaderboard(whichLeaderboard));
    }

    void Update()
    {
        // Every confirm or back input here leaves for the title screen.
        if (Input.GetKeyDown("escape") || Input.GetKeyDown("space") || Input.GetKeyDown("return") || InputManager.Get("Jump") || InputManager.Get("Back") || InputManager.Get("Start"))
        {
            SceneManager.LoadScene("Scenes/TitleScreen");
        }

        if (Input.GetKeyDown("left") || Input.GetKeyDown("a"))
        {
            usingKeyboard = true;

            whichLeaderboard--;

            // Wrap-around: 0 becomes 4 and 5 becomes 1. Only one of the two checks can apply per
            // press.
            if (whichLeaderboard < 1)
            {
                whichLeaderboard = 4;
            }

            if (whichLeaderboard > 4)
            {
                whichLeaderboard = 1;
            }

            StartCoroutine(GetLeaderboard(whichLeaderboard));
        }

        if (Input.GetKeyDown("right") || Input.GetKeyDown("d"))
        {
            usingKeyboard = true;

            whichLeaderboard++;

            if (whichLeaderboard < 1)
            {
                whichLeaderboard = 4;
            }

            if (whichLeaderboard > 4)
            {
                whichLeaderboard = 1;
            }

            StartCoroutine(GetLeaderboard(whichLeaderboard));
        }

        //for controllers
        if (!usingKeyboard)
        {
            if(InputManager.Get("Left"))
            {
                whichLeaderboard--;

                if (whichLeaderboard < 1)
                {
                    whichLeaderboard = 4;
                }

                if (whichLeaderboard > 4)
                {
                    whichLeaderboard = 1;
                }

                StartCoroutine(GetLeaderboard(whichLeaderboard));
            }

            if(InputManager.Get("Right"))
            {
                whichLeaderboard++;

                if (whichLeaderboard < 1)
                {
                    whichLeaderboard = 4;
                }

                if (whichLeaderboard > 4)
                {
                    whichLeaderboard = 1;
                }

                StartCoroutine(GetLeaderboard(whichLeaderboard));
            }
        }
    }

	/// <summary>
	/// The parameter shadows the static and records which board this request was started for.
	/// </summary>
	public IEnumerator GetLeaderboard(int whichLeaderboard){
		board_name = GameObject.Find("/Leaderboard/board_name/Text").GetComponent<Text>();
		board_score = GameObject.Find("/Leaderboard/board_score/Text").GetComponent<Text>();
		Image stageTitle = GameObject.Find("/Leaderboard/board_position/StageTitle").GetComponent<Image>();

		if (whichLeaderboard == 1)
            stageTitle.sprite = stageTitle1;
        if (whichLeaderboard == 2)
            stageTitle.sprite = stageTitle2;
        if (whichLeaderboard == 3)
            stageTitle.sprite = stageTitle3;
        if (whichLeaderboard == 4)
            stageTitle.sprite = stageTitle4;

		leaderboard_ui = GameObject.Find("/Leaderboard");

		string sceneUrl = "";
        string distanceUnit = "m";

        if (whichLeaderboard == 4)
        {
            distanceUnit = "pts";
            sceneUrl = "https://leaderboard.example/game_Skate_Leaderboard.php?obtain=1";
        }
        else
        {
            // Boards 1 to 3 share one endpoint and are told apart by the homerun parameter.
            sceneUrl = "https://leaderboard.example/game_HomeRun_Leaderboard.php?obtain=1&homerun=" + whichLeaderboard;
        }

		using UnityWebRequest www = UnityWebRequest.Get(sceneUrl);
		yield return www.SendWebRequest();
		// A later switch has asked for another board; that request fills it.
		if (whichLeaderboard != Leaderboard.whichLeaderboard) yield break;

		// The columns are cleared only after a current response arrives, so the old board stays
		// visible while the new one loads.
		board_name.text = "";
		board_score.text = "";

		// Records are separated by backslashes and fields by '|'. For a record such as
		// '1|abc|412.3', field 1 ('abc') goes to the name column and field 2 goes to the score
		// column as '412.3m'. Empty records are skipped and don't count toward rank.
		string[] processedTxt = www.downloadHandler.text.Split('\\');
		int rank = 0;

		for (int i = 0; i < processedTxt.Length; i++){
			string act = processedTxt[i];

			if(processedTxt[i] != ""){
				rank++;
				string[] actWord = act.Split('|');
				// The tenth row gets no trailing newline.
				board_name.text += actWord[1] + ((rank != 10) ? "\n" : "");
				board_score.text += actWord[2] + distanceUnit + ((rank != 10) ? "\n" : "");
			}
		}
	}
}
