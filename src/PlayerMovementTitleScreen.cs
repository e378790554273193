/*
 * Sets up the title-screen character: clears the boss flag, blocks player control, starts the walk
 * animation, then moves it right each physics step.
 */
using UnityEngine;

public class PlayerMovementTitleScreen : MonoBehaviour {
    public GameObject player;
    public Animator player_anim;
    public float speed = 1f;

    void Start() {
        Boss.BossDead = false;
        // The leading slash makes Find match only a root object named Player.
        player = GameObject.Find("/Player/Character");
        player_anim = player.GetComponent<Animator>();
        player_anim.SetBool("isMoving", true);
        player_anim.SetBool("isJumping", false);
        Movement.playerCanMove = false;
    }

    void FixedUpdate() {
        player.transform.Translate(0.03f, 0, 0);
        player_anim.SetBool("isMoving", true);
        player_anim.SetBool("isJumping", false);
    }
}
