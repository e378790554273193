/*
 * Runs the closing scene after the last level. Start fades out a white flash, FixedUpdate walks
 * the hero right with control disabled and then starts Happy once, and Happy plays two jumps,
 * shows a thank-you image, fades to black, records Level4Completed and returns to the title
 * screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Credit : MonoBehaviour {
    public bool process1Done, process2Done;

    /// <summary>
    /// Static handle to the full-screen image; RemoveFlash deactivates it and Happy turns it back
    /// on for the final fade.
    /// </summary>
    public static GameObject DamageDisplayer;

    void Start () {
        LevelComplete.fixBackground = false;
        DamageDisplayer = GameObject.Find("/DamageDisplayer/Image");
        GameObject.Find("/UI").transform.localScale = new Vector3(0,0,0);
        StartCoroutine(RemoveFlash());
        process1Done = false;
        process2Done = false;
    }

    void FixedUpdate () {
        // Each fixed step moves the hero 0.03 units right while x is below 36; process1Done keeps
        // Happy from being started again on later steps.
        if (Movement.rb.gameObject.transform.position.x < 36) {
            Movement.playerCanMove = false;
            Movement.hero_animator.SetBool("isMoving", true);
            Movement.rb.gameObject.transform.Translate(0.03f, 0, 0);
        } else if (!process1Done){
            Movement.hero_animator.SetBool("isMoving", false);
            StartCoroutine(Happy());
            process1Done = true;
        }
    }

    IEnumerator RemoveFlash() {
        // Opacity falls by 0.0025 per fixed step, so the fade from 1 to 0 takes about 400 fixed
        // steps.
        for (float opacity = 1; opacity > 0; opacity -= 0.0025f) {
            DamageDisplayer.GetComponent<Image>().color = new Color(1,1,1, opacity);
            yield return new WaitForFixedUpdate();
        }
        DamageDisplayer.SetActive(false);
    }

    IEnumerator Happy() {
        float thrust = 1200f;
        Movement.isGrounded = false;
        Movement.hero_animator.SetBool("isJumping", true);
        // The force is applied along this object's up vector, not the hero's.
        Movement.rb.AddForce(transform.up * thrust);
        SfxManager.SFX("jump_0");
        yield return new WaitForSeconds(0.2f);
        SfxManager.SFX("jump_1");
        yield return new WaitForSeconds(0.4f);
        Movement.isGrounded = true;
        Movement.hero_animator.SetBool("isJumping", false);

        yield return new WaitForSeconds(0.3f);
        Movement.isGrounded = false;
        Movement.hero_animator.SetBool("isJumping", true);
        Movement.rb.AddForce(transform.up * thrust);
        SfxManager.SFX("jump_0");
        yield return new WaitForSeconds(0.2f);
        SfxManager.SFX("jump_1");
        yield return new WaitForSeconds(0.4f);
        Movement.isGrounded = true;
        Movement.hero_animator.SetBool("isJumping", false);

        yield return new WaitForSeconds(0.7f);
        GameObject.Find("/DamageDisplayer/thankYouForPlaying").GetComponent<Image>().enabled = true;
        yield return new WaitForSeconds(5f);
        DamageDisplayer.GetComponent<Image>().color = new Color(1,1,1, 0);
        DamageDisplayer.SetActive(true);
        // The colour is black from here on, so the image that faded out white now fades in black
        // over about 400 fixed steps.
        for (float opacity = 0; opacity < 1; opacity += 0.0025f) {
            DamageDisplayer.GetComponent<Image>().color = new Color(0,0,0, opacity);
            yield return new WaitForFixedUpdate();
        }
        // Then transition to title screen
        Progress.Level4Completed = true;
        GameData.Save();
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Scenes/TitleScreen");
    }
}
