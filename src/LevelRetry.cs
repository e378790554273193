/*
 * Drives the death menu while Health.deathMenuNavigation is set. menuPosition 1 is Retry and 2 is
 * Title; keyboard or stick moves it, it wraps at both ends, and the chosen image is tinted cyan.
 * Confirming reloads the active scene or loads the title screen, while Back or Escape always goes
 * to the title.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelRetry : MonoBehaviour {
    public int menuPosition = 1;
    public static GameObject menu_retry, menu_titlescreen, menu_background;
    public bool usingKeyboard;
    public static int currentLevel;

    void Start() {
        menu_retry = GameObject.Find("/UI/Menu/Retry");
        menu_titlescreen = GameObject.Find("/UI/Menu/Title");
        menu_background = GameObject.Find("/UI/Menu/Background");
        usingKeyboard = false;
    }

    void Update() {
        if (Health.deathMenuNavigation) {
            if (Input.GetKeyDown("escape") || InputManager.Get("Back")){
                Skate.currentlyInSkate = false;
                HomeRunManager.CurrentlyInHomeRun = false;
                SceneManager.LoadScene("Scenes/TitleScreen");
            }
            // Retry reloads the scene by its own name under Scenes/, so the same level restarts.
            if (Input.GetKeyDown("return") ||  InputManager.Get("Start") || InputManager.Get("Valid")){
                if (menuPosition == 1)
                    SceneManager.LoadScene("Scenes/" + SceneManager.GetActiveScene().name);
                else
                    SceneManager.LoadScene("Scenes/TitleScreen");
            }
        }
        
        if (Health.deathMenuNavigation && (Input.GetKeyDown("up") || Input.GetKeyDown("w"))) {
            // After any keyboard step, usingKeyboard stays true for the rest of the scene, and the
            // stick branches below skip InputManager.Get.
            usingKeyboard = true;
            menuPosition -= 1;
            SfxManager.SFX("pouet");
        }
        else if (Health.deathMenuNavigation && (Input.GetKeyDown("down") || Input.GetKeyDown("s"))) {
            usingKeyboard = true;
            menuPosition += 1;
            SfxManager.SFX("pouet");
        }
        if ((!usingKeyboard) && (Health.deathMenuNavigation && (InputManager.Get("Up")))) {
            menuPosition -= 1;
            SfxManager.SFX("pouet");
        }
        else if ((!usingKeyboard) && (Health.deathMenuNavigation && (InputManager.Get("Down")))) {
            menuPosition += 1;
            SfxManager.SFX("pouet");
        }

        if (Health.deathMenuNavigation) {
            // Wrap-around: Up from 1 gives 0, which becomes 2; Down from 2 gives 3, which becomes
            // 1.
            if (menuPosition < 1) menuPosition = 2;
            if (menuPosition > 2) menuPosition = 1;
        }
        // The tint is applied every frame, even while the menu is inactive.
        if (menuPosition == 1){
            menu_retry.GetComponent<Image>().color = Color.cyan;
            menu_titlescreen.GetComponent<Image>().color = Color.white;
        }
        else {
            menu_retry.GetComponent<Image>().color = Color.white;
            menu_titlescreen.GetComponent<Image>().color = Color.cyan;
        }
    }
}
