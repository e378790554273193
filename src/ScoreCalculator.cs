/*
 * Keeps the static score and draws it as digit sprites in the /UI/Distance/<index> images. In
 * Skate mode it mirrors Skate.scoreDistance as a whole number until Skate.Deady is set; otherwise
 * it tracks the player's x position with one decimal until HomeRunManager.itsOver is set. When the
 * run ends, calcScore ensures the score is taken just once from the player's position, and the
 * digit display stops updating. HomeRunManager reads score when it uploads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreCalculator : MonoBehaviour
{
    /// <summary>
    /// Static so HomeRunManager can read it for the upload; Start resets it to 0 in each scene.
    /// </summary>
    public static float score;
    public string scoreT;

    public GameObject player;

    public Sprite number_9;
    public Sprite number_8;
    public Sprite number_7;
    public Sprite number_6;
    public Sprite number_5;
    public Sprite number_4;
    public Sprite number_3;
    public Sprite number_2;
    public Sprite number_1;
    public Sprite number_0;

    /// <summary>
    /// Set after the end-of-run capture so the score is taken only once per scene.
    /// </summary>
    public bool calcScore;

    void Start()
    {
        score = 0;
        calcScore = false;
    }

    void Update()
    {
        if (Skate.currentlyInSkate == true)
        {
            if (Skate.Deady == false)
            {
                score = Skate.scoreDistance;
                scoreT = score.ToString("F1");
                // Whole-number format padded to four digits: 37.6 becomes "0038", which fills
                // slots 0 to 3.
                scoreT = score.ToString("0000");

                string[] scoreText = new string[scoreT.Length];

                // Each character goes to the image named by its index; a character other than 0 to
                // 9 leaves that image unchanged.
                for (int i = 0; i < scoreT.Length; i++)
                {
                    scoreText[i] = scoreT[i].ToString();

                    if (scoreText[i] == "9")
                        GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_9;
                    if (scoreText[i] == "8")
                        GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_8;
                    if (scoreText[i] == "7")
                        GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_7;
                    if (scoreText[i] == "6")
                        GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_6;
                    if (scoreText[i] == "5")
                        GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_5;
                    if (scoreText[i] == "4")
                        GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_4;
                    if (scoreText[i] == "3")
                        GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_3;
                    if (scoreText[i] == "2")
                        GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_2;
                    if (scoreText[i] == "1")
                        GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_1;
                    if (scoreText[i] == "0")
                        GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_0;
                }
            }
            else
            {
                if (calcScore == false)
                {
                    // When the Skate run ends, the score becomes the player's x position, clamped
                    // to 0 for negative positions, rather than the Skate distance.
                    score = player.transform.position.x > 0 ? player.transform.position.x : 0;
                    scoreT = score.ToString("F1");
                    scoreT = score.ToString("0000.0");
					calcScore = true;
                }
            }
        }
        else
        {
            if (HomeRunManager.itsOver == false)
            {
                // Negative x is clamped to 0, so no minus sign is formatted.
                score = player.transform.position.x > 0 ? player.transform.position.x : 0;
                scoreT = score.ToString("F1");
                // Four integer digits and one decimal: 123.4 becomes "0123.4", and index 4 is the
                // decimal point.
                scoreT = score.ToString("0000.0");

                string[] scoreText = new string[scoreT.Length];

                for (int i = 0; i < scoreT.Length; i++)
                {
                    // Skipping index 4 leaves the point out of the sprite lookup, so the tenths
                    // digit goes to slot 5.
                    if (i != 4)
                    {
                        scoreText[i] = scoreT[i].ToString();

                        if (scoreText[i] == "9")
                            GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_9;
                        if (scoreText[i] == "8")
                            GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_8;
                        if (scoreText[i] == "7")
                            GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_7;
                        if (scoreText[i] == "6")
                            GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_6;
                        if (scoreText[i] == "5")
                            GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_5;
                        if (scoreText[i] == "4")
                            GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_4;
                        if (scoreText[i] == "3")
                            GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_3;
                        if (scoreText[i] == "2")
                            GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_2;
                        if (scoreText[i] == "1")
                            GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_1;
                        if (scoreText[i] == "0")
                            GameObject.Find("/UI/Distance/" + i.ToString()).GetComponent<Image>().sprite = number_0;
                    }
                }
            }
            else
            {
                if (calcScore == false)
                {
                    // Taken once when HomeRunManager signals the end; the digits keep the last
                    // value drawn before that.
                    score = player.transform.position.x > 0 ? player.transform.position.x : 0;
                    scoreT = score.ToString("F1");
                    scoreT = score.ToString("0000.0");
					calcScore = true;
                }
            }
        }
    }
}
