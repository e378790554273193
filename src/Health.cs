/*
 * Keeps the player's hit points in a static counter that other components change directly, shows
 * them with one of four heart sprites, and runs the death sequence. Update starts KillPlayer when
 * HP reaches exactly 0, and Movement starts it when the player falls out of the level. The
 * coroutine stops movement, plays the death music and, after 1.2 seconds, shows the retry menu. A
 * static coroutine flashes the shared hero sprite after healing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    /// <summary>
    /// Written by Damage and CustomMode; KillPlayer sets it to -1 so the death branch in Update
    /// fires only once.
    /// </summary>
    public static int HP = 3;
    public Sprite life_3;
    public Sprite life_2;
    public Sprite life_1;
    public Sprite life_0;

    public static Image HealthUI;
    public static bool deathMenuNavigation = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // KillPlayer sets HP to -1 before its first yield, so by the next frame this test is false
        // and no second coroutine starts.
        if (HP == 0) { StartCoroutine(KillPlayer()); }
    }

    private void FixedUpdate()
    {
        UpdateHealthUI();
    }

    void UpdateHealthUI()
    {
        // The image is looked up by path on every physics step rather than cached.
        HealthUI = GameObject.Find("/UI/Health/Image").GetComponent<Image>();

        // Any HP other than 1 to 3, including the -1 left after death, shows life_0.
        if (HP == 3) { HealthUI.sprite = life_3; }
        else if (HP == 2) { HealthUI.sprite = life_2; }
        else if (HP == 1) { HealthUI.sprite = life_1; }
        else { HealthUI.sprite = life_0; }
    }

    /// <summary>
    /// Static so Movement can start it too; after a fall HP is not 0, so the dead animation and
    /// sound are skipped, but HP is still set to -1.
    /// </summary>
    public static IEnumerator KillPlayer()
    {
        Movement.playerCanMove = false;
        Movement.extraJumps = 0;
        Movement.hero_animator.SetBool("isMoving", false);

        // Anim
        if (HP == 0)
        {
            Movement.hero_animator.SetBool("isDead", true);
            SfxManager.SFX("pouet");
        }

        // Remove velocity and slippery ness
        Movement.rb.velocity = new Vector2(0f, Movement.rb.velocity.y);
        Movement.rb.sharedMaterial = null;
        

        // Slow BGM
        Movement.backgroundMusic.clip = GameObject.Find("/Music/music_dead").GetComponent<AudioSource>().clip;
        Movement.backgroundMusic.loop = false;
        Movement.backgroundMusic.Play();

        // Once played, it does not re-activate
        HP = -1;

        // Game go on...
        yield return new WaitForSeconds(1.2f);
        // Read by menu navigation code; the three retry menu images are only enabled here, not
        // created.
        deathMenuNavigation = true;
        LevelRetry.menu_retry.GetComponent<Image>().enabled = true;
        LevelRetry.menu_titlescreen.GetComponent<Image>().enabled = true;
        LevelRetry.menu_background.GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// Alternates green and blue every 0.05 seconds for six steps, about 0.3 seconds in all, then
    /// leaves the sprite white.
    /// </summary>
    public static IEnumerator GetHealedFlash_Anim()
    {
        Movement.hero_sprite.color = Color.green;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.blue;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.green;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.blue;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.green;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.blue;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.white;
    }
}
