/*
 * Plays the end-of-level sequence when a living player enters this trigger. It waits for any fall
 * to end, walks the hero 12 units, then detaches the camera and shows the level-complete image for
 * 2 s. After that it walks the hero 35 units on, marks the active scene's level complete, saves,
 * and loads the level select.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelComplete : MonoBehaviour {
    public static bool currentLevelCompleted;
    public GameObject player_go;
    public Animator player_anim;
    public Rigidbody2D player_rb;
    public GameObject mainCamera, levelComplete;

    public static bool fixBackground;

    public int nextLevel;

    void Start() {
        player_go = GameObject.Find("/Player/Character");
        player_anim = player_go.GetComponent<Animator>();
        player_rb = player_go.GetComponent<Rigidbody2D>();
        mainCamera = GameObject.Find("/Player/Character/Main Camera");
        levelComplete = GameObject.Find("/UI/Level/LevelComplete");
        // Statics survive scene loads, so the boss checkpoint flag is cleared at each level start.
        BossLauncher.BossCheckpointReached = false;
    }

    void OnTriggerEnter2D(Collider2D trigger) {
        if (Health.HP > 0 && trigger.gameObject.tag == "Player") {
            StartCoroutine(CompletedAnimation());
        }
    }

    IEnumerator CompletedAnimation() {
        currentLevelCompleted = true;
        // Waits only while falling; a rising or resting hero starts walking at once.
        while (player_rb.velocity.y < 0) {
            yield return new WaitForFixedUpdate();
        }
        Movement.playerCanMove = false;
        float posX_start = player_go.transform.position.x;
        float posX_end = posX_start + 12;
        // posX_start is reused as the current x, so at 0.08 units per fixed step the 12-unit walk
        // takes about 150 steps. Horizontal velocity is zeroed each step so physics adds no drift.
        while (posX_start < posX_end) {
            Movement.isGrounded = true;
            player_anim.SetBool("isJumping", false);
            player_anim.SetBool("isMoving", true);
            player_rb.velocity = new Vector2(0, player_rb.velocity.y);
            player_go.transform.Translate(new Vector2(0.08f, 0));
            // The camera is a child of the character, so this offset adds to the hero's motion and
            // the view slides ahead and upward.
            mainCamera.transform.Translate(new Vector2(0.04f, 0.018f));
            yield return new WaitForFixedUpdate();
            posX_start = player_go.transform.position.x;
        }
        // Unparenting leaves the camera in place, so the second walk carries the hero out of view.
        mainCamera.transform.SetParent(null);
        player_go.transform.position = new Vector2(posX_start, player_go.transform.position.y); // Recenter
        player_anim.SetBool("isMoving", false);
        player_rb.constraints = RigidbodyConstraints2D.FreezePositionX;
        levelComplete.GetComponent<Image>().enabled = true;
        yield return new WaitForSeconds(2f);
        posX_start = player_go.transform.position.x;
        posX_end = posX_start + 35;
        player_rb.constraints = RigidbodyConstraints2D.None;
        fixBackground = true;
        // At 0.13 units per step, the 35 units take about 270 fixed steps.
        while (posX_start < posX_end) {
            player_anim.SetBool("isJumping", false);
            player_anim.SetBool("isMoving", true);
            player_go.transform.Translate(new Vector2(0.13f, 0));
            yield return new WaitForFixedUpdate();
            posX_start = player_go.transform.position.x;
        }

        // Set current level as completed
        if (SceneManager.GetActiveScene().name == "Level1")
            Progress.Level1Completed = true;
        else if (SceneManager.GetActiveScene().name == "Level2")
            Progress.Level2Completed = true;
        else if (SceneManager.GetActiveScene().name == "Level3")
            Progress.Level3Completed = true;
        else if (SceneManager.GetActiveScene().name == "Level4")
            Progress.Level4Completed = true;
        // A scene name other than Level1 to Level4 marks nothing, yet the unchanged progress is
        // still saved.
        GameData.Save();

        // Then transition to level select
        SceneManager.LoadScene("Scenes/LevelSelect");
    }
}
