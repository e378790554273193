/*
 * Counts a level timer down and draws it as digit sprites in the /UI/Timer/<index> images.
 * FixedUpdate counts physics steps in waitTimer and lowers timeRemaining once per cycle while
 * Boss.BossDead is false, the player has HP and the level isn't completed. At zero it ends play:
 * when Progress.LastLevelLaunched is 0 it sets HomeRunManager.HomeRunOver, and otherwise it sets
 * HP to 0 and kills the player.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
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
    /// The starting value comes from the inspector and is drawn once in Start.
    /// </summary>
    public int timeRemaining;
    public int waitTimer;
    public string time;

    void Start()
    {
        UpdateTimer(timeRemaining);
    }

    void FixedUpdate()
    {
        if (Boss.BossDead == false)
        {
            if (timeRemaining > 0)
            {
                if (Health.HP > 0)
                {
                    // At 60 the counter is set to -1, and the increment below brings it to 0, so
                    // timeRemaining drops once every 61 fixed steps (about 1.22 s at the default
                    // 0.02 s step).
                    if (waitTimer == 60)
                    {
                        // A completed level freezes the count, but the digits are still redrawn.
                        if (!LevelComplete.currentLevelCompleted) timeRemaining--;
                        UpdateTimer(timeRemaining);
                        waitTimer = -1;
                    }
                }
                // The counter still advances when HP is 0, but no decrement happens then.
                waitTimer++;
            }
            else
            {
                // Both branches clear playerCanMove, which keeps this end handling from repeating
                // while it stays false.
                if (Movement.playerCanMove == true)
                {
                    timeRemaining = 0;
                    UpdateTimer(timeRemaining);
                    if (Progress.LastLevelLaunched == 0)
                    {
                        Movement.playerCanMove = false;
                        Movement.hero_animator.SetBool("isDead", true);
                        HomeRunManager.HomeRunOver = true;
                    }
                    else
                    {
                        Health.HP = 0;
                        Movement.playerCanMove = false;
                        Health.KillPlayer();
                    }
                }
            }
        }
    }

    void UpdateTimer(int timeRemaining)
    {
        // "d3" pads to three digits, so 7 becomes "007" for slots 0 to 2; values of 1000 or more
        // give four characters and reach a fourth slot name.
        time = timeRemaining.ToString("d3");
        string[] times = new string[time.Length];

        for (int i = 0; i < time.Length; i++)
        {
            times[i] = time[i].ToString();

            if (times[i] == "9")
                GameObject.Find("/UI/Timer/" + i.ToString()).GetComponent<Image>().sprite = number_9;
            if (times[i] == "8")
                GameObject.Find("/UI/Timer/" + i.ToString()).GetComponent<Image>().sprite = number_8;
            if (times[i] == "7")
                GameObject.Find("/UI/Timer/" + i.ToString()).GetComponent<Image>().sprite = number_7;
            if (times[i] == "6")
                GameObject.Find("/UI/Timer/" + i.ToString()).GetComponent<Image>().sprite = number_6;
            if (times[i] == "5")
                GameObject.Find("/UI/Timer/" + i.ToString()).GetComponent<Image>().sprite = number_5;
            if (times[i] == "4")
                GameObject.Find("/UI/Timer/" + i.ToString()).GetComponent<Image>().sprite = number_4;
            if (times[i] == "3")
                GameObject.Find("/UI/Timer/" + i.ToString()).GetComponent<Image>().sprite = number_3;
            if (times[i] == "2")
                GameObject.Find("/UI/Timer/" + i.ToString()).GetComponent<Image>().sprite = number_2;
            if (times[i] == "1")
                GameObject.Find("/UI/Timer/" + i.ToString()).GetComponent<Image>().sprite = number_1;
            if (times[i] == "0")
                GameObject.Find("/UI/Timer/" + i.ToString()).GetComponent<Image>().sprite = number_0;

        }
    }
}
