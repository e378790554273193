/*
 * Resets the static state a level relies on, since statics carry over between scenes, and applies
 * default movement values unless custom mode is on. On its first Update it sets HP and picks the
 * HeroEnBedaine setup or the normal one. After that, Escape or Back lets the player end their own
 * run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSetup : MonoBehaviour {
    public int currentLevel;
    public static bool CurrentlyEnBedaine;
    public bool someSetupAfterStart;
    public RuntimeAnimatorController HeroEnBedaine;

    void Start() {
        GameObject hero_go = GameObject.Find("/Player/Character");
        Animator hero_animator = hero_go.GetComponent<Animator>();
        someSetupAfterStart = false;
        Movement.playerCanMove = true;
        Health.deathMenuNavigation = false;
        LevelComplete.currentLevelCompleted = false;
        LevelComplete.fixBackground = false;
        Skate.currentlyInSkate = false;
        Progress.LastLevelLaunched = currentLevel;
        // Animator params
        hero_animator.SetBool("isMoving", false);
        hero_animator.SetBool("isDead", false);
        hero_animator.SetBool("isJumping", false);
        // Set normal dames
        if (!MenuNavigation.customMode) {
            Movement.speed = 7;
            Movement.jumpForce = 23;
            hero_go.GetComponent<Rigidbody2D>().gravityScale = 7.2f;
        }
    }

    void Update() {
        // Runs once, on the first Update, after every Start in the scene, so it reads the home-run
        // and skate flags as they stand then.
        if (!someSetupAfterStart) {
            if (HomeRunManager.CurrentlyInHomeRun) {
                Health.HP = 99999999;
            }
            else {
                Health.HP = 3;
            }

            // If Level4Completed is false but EnBedaineActivated is true outside home run and
            // skate, neither block runs and the earlier values stay.
            if (!HomeRunManager.CurrentlyInHomeRun && !Skate.currentlyInSkate && Progress.Level4Completed && Progress.EnBedaineActivated) {
                // Set special dames
                CurrentlyEnBedaine = true;
                // Set sprites
                Movement.extraJumpsValue = 2;
                Movement.rb.gameObject.GetComponent<Animator>().runtimeAnimatorController = HeroEnBedaine;
                // The cached Animator is refreshed so later code uses the one holding the new
                // controller.
                Movement.hero_animator = Movement.rb.gameObject.GetComponent<Animator>();
            }
            if (HomeRunManager.CurrentlyInHomeRun || Skate.currentlyInSkate || !Progress.EnBedaineActivated) {
                // Set normal dames
                CurrentlyEnBedaine = false;
                Movement.extraJumpsValue = 1;
                Progress.EnBedaineActivated = false;
                Movement.jumpCount = 0;
            }
            someSetupAfterStart = true;
        }

        // Skipped in home run, after completion and once dead; otherwise it sets HP to 0 and calls
        // KillPlayer.
        if (!HomeRunManager.CurrentlyInHomeRun && !LevelComplete.currentLevelCompleted && Health.HP > 0) {
            if (Input.GetKeyDown("escape") || InputManager.Get("Back")) {
                Health.HP = 0;
                Health.KillPlayer();
            }
        }
    }
}
