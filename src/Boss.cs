/*
 * Runs a boss fight on a fixed-step timer. FixedUpdate spins the child sprite and counts steps in
 * waitBoss; once the count passes 300 while bossHasLaunched is true, it starts BossAttack with the
 * next choice in a 1 to 10 cycle, but only if the player's HP is above zero. Each attack clears
 * boss_idle and moves the root object through hard-coded world positions, zeroing waitBoss during
 * its moves so the next attack waits. The DAM_Attack, BlueFog and Rainbow_Flash coroutines run
 * alongside an attack and share the DamageDisplayer image and the GetRainbowed flag. Once BossDead
 * is true and an attack has finished, BossIsDead runs a single time: it drops the boss, fades the
 * screen to white and loads the credits scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Profiling;


public class Boss : MonoBehaviour
{
    /// <summary>
    /// Rotation added to the child sprite on each fixed step, in degrees about z; spin_fast is used
    /// during attacks and after death.
    /// </summary>
    public float spin_normal = 2.0f, spin_fast = 19f;
    /// <summary>
    /// attack_choice holds the last attack started, from 1 to 10. waitBoss counts fixed steps since
    /// then, and attacks and helpers write to it to delay or advance the next attack.
    /// </summary>
    public int attack_choice, waitBoss;
    /// <summary>
    /// True between attacks. It is cleared when BossAttack begins and set again at its end, so it
    /// selects idle spinning or the death branch in FixedUpdate.
    /// </summary>
    public bool boss_idle;
    /// <summary>
    /// Shared through the class, so the laser loop reads the same value that other code lowers;
    /// Start sets it to 110.
    /// </summary>
    public static int BossHP;

    /// <summary>
    /// core is this object's own GameObject and child is its first child, which holds the sprite,
    /// collider and rotation.
    /// </summary>
    public GameObject player, mainCamera, core, child, DAMAttack;
    /// <summary>
    /// Static references found by path in Start; DamageDisplayer is a full-screen UI image reused
    /// for flashes, fog and the final fade.
    /// </summary>
    public static GameObject AntiCave, DamageDisplayer;

    /// <summary>
    /// Fixed world positions where attacks park the boss; the laser attack and the fast attack end
    /// on the left or right one.
    /// </summary>
    public Vector2 basePosition_right, basePosition_center, basePosition_left;
    /// <summary>
    /// Six waypoints for the fast zigzag attack, alternating between y 2.81 and 9.20 from right (1)
    /// to left (6).
    /// </summary>
    public Vector2 fastBzz_position1, fastBzz_position2, fastBzz_position3, fastBzz_position4, fastBzz_position5, fastBzz_position6;
    /// <summary>
    /// Objects switched on while their x lies between 302 and 332 during the ground sweep, and
    /// switched off at the end of it.
    /// </summary>
    public GameObject crashRight, crashLeft;

    /// <summary>
    /// playedWinAnimOnce stops the death sequence from starting more than once; GetRainbowed keeps
    /// Rainbow_Flash looping.
    /// </summary>
    public bool playedWinAnimOnce, GetRainbowed;
    /// <summary>
    /// Shared through the class and reset in Start, because Unity keeps static values when a scene
    /// loads again.
    /// </summary>
    public static bool BossDead;

    /// <summary>
    /// Makes the landing sound in OnCollisionEnter2D play only once after death.
    /// </summary>
    public bool playedOnce;
    /// <summary>
    /// While true, FixedUpdate spins the child at spin_fast and skips the idle spin that follows
    /// the player.
    /// </summary>
    public bool attack_spin_on;

    void Start()
    {
        attack_choice = 0;
        boss_idle = true;
        // Statics are reset here because they would otherwise carry over from an earlier attempt.
        BossHP = 110;
        BossDead = false;
        playedOnce = false;
        // GameObject.Find with an absolute path returns null if the hierarchy differs, and the
        // later uses would then throw.
        player = GameObject.Find("/Player/Character");
        mainCamera = GameObject.Find("/Player/Character/Main Camera");
        core = transform.gameObject;
        child = transform.GetChild(0).gameObject;
        DamageDisplayer = GameObject.Find("/UI/DamageDisplayer/Image");
        AntiCave = GameObject.Find("/MapObject/AntiCave");
        basePosition_right = new Vector2(334.22f, 8.17f);
        basePosition_center = new Vector2(317.0199f, 12.50f);
        basePosition_left = new Vector2(299.7214f, 8.17f);
        fastBzz_position1 = new Vector2(330.0f, 2.81f);
        fastBzz_position2 = new Vector2(324.0f, 9.20f);
        fastBzz_position3 = new Vector2(318.0f, 2.81f);
        fastBzz_position4 = new Vector2(312.0f, 9.20f);
        fastBzz_position5 = new Vector2(307.0f, 2.81f);
        fastBzz_position6 = new Vector2(302.0f, 9.20f);
        // The root collider stays off during the fight and is only turned on when the boss falls
        // in BossIsDead.
        core.GetComponent<BoxCollider2D>().enabled = false;
    }

    void FixedUpdate()
    {
        // This branch stops the attack timer once the boss is dead, so no new attack starts after
        // that.
        if(BossDead == false)
        {
            if(attack_spin_on)
            {
                child.transform.Rotate(new Vector3(0f, 0f, spin_fast));
            }
            else if(boss_idle)
            {
                // The spin direction follows the player: a positive z rotation when the player is
                // to the left, a negative one otherwise.
                if(player.transform.position.x < core.transform.position.x)
                {
                    child.transform.Rotate(new Vector3(0f, 0f, spin_normal));
                }
                else
                {
                    child.transform.Rotate(new Vector3(0f, 0f, -spin_normal));
                }
            }
            
            if(BossLauncher.bossHasLaunched == true)
            {

                // waitBoss is incremented after this check, so from 0 an attack fires on the step
                // where the count reaches 301. Attacks that end by setting waitBoss to 150, 100 or
                // 30 make the next attack come sooner.
                if(waitBoss > 300)
                {
                    attack_choice++;
                    // Cycles 1 to 10, and the first attack after Start is 1 because attack_choice
                    // starts at 0. The order of attacks is therefore ground, ground, bats, laser,
                    // ground, fast, bats, ground, laser, fast.
                    if(attack_choice > 10)
                    { 
                        attack_choice = 1;
                    }
                    // If the player is dead, no attack starts this cycle, but the counter still
                    // resets and the choice still advances.
                    if(Health.HP > 0)
                    {
                        StartCoroutine(BossAttack(attack_choice));
                    }
                    waitBoss = 0;
                }
                waitBoss++;
            }
        }
        else if(boss_idle)
        {
            if(playedWinAnimOnce == false)
            {
                StartCoroutine(BossIsDead());
                playedWinAnimOnce = true;
            }
        }
        else
        {
            if(player.transform.position.x < core.transform.position.x)
            {
                child.transform.Rotate(new Vector3(0f, 0f, spin_fast));
            }
            else
            {
                child.transform.Rotate(new Vector3(0f, 0f, -spin_fast));
            }
        }
    }

    IEnumerator BossIsDead()
    {
        // Unparenting the camera keeps it from following the player while it pans to the fall
        // site.
        mainCamera.transform.SetParent(null);
        Vector3 destinationPositionRight = new Vector3(323.6f, 6.22733f, -1f);
        Vector3 destinationPositionLeft = new Vector3(305.6f, 6.22733f, -1f);
        LevelComplete.fixBackground = true;
        float step = 0.8f;

        child.transform.localRotation = new Quaternion(0f,0f,0f,0f);
        core.transform.localRotation = new Quaternion(0f,0f,0f,0f);

        // The camera goes to the left destination when the player is right of the boss, and to the
        // right destination otherwise. It moves 0.8 units per fixed step, and MoveTowards stops on
        // the exact target, so the float comparison ends the loop.
        if(player.transform.position.x > core.transform.position.x)
        {
            while(mainCamera.transform.position.x != destinationPositionLeft.x || mainCamera.transform.position.y != destinationPositionLeft.y)
            {
                waitBoss = 0;
                mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, destinationPositionLeft, step);
                yield return new WaitForFixedUpdate();
            }
        }
        else
        {
            while(mainCamera.transform.position.x != destinationPositionRight.x || mainCamera.transform.position.y != destinationPositionRight.y)
            {
                waitBoss = 0;
                mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, destinationPositionRight, step);
                yield return new WaitForFixedUpdate();
            }
        }
        
        // White flash for 0.1 seconds, after which the child's tint is reset to plain white.
        DamageDisplayer.GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f,1.0f,1.0f,0.7f);
        DamageDisplayer.SetActive(true);
        
        yield return new WaitForSeconds(0.1f);
        child.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,1.0f);
        DamageDisplayer.GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f,1.0f,1.0f,0f);
        DamageDisplayer.SetActive(false);

        yield return new WaitForSeconds(0.7f);
        Movement.backgroundMusic.Stop();
        // Turns off the child's hit collider and lets physics act on the root through its
        // Rigidbody2D and collider, so the boss falls and OnCollisionEnter2D can detect the floor.
        child.GetComponent<BoxCollider2D>().enabled = false;

        core.GetComponent<Rigidbody2D>().isKinematic = false;
        core.GetComponent<BoxCollider2D>().enabled = true;
        
        yield return new WaitForSeconds(1.6f);
        AntiCave.GetComponent<PolygonCollider2D>().enabled = true;
        AntiCave.GetComponent<SpriteRenderer>().enabled = true;
        
        yield return new WaitForSeconds(3f);
        
        float opacity = 0f;
        // The static bar on BossLauncher is hidden before the closing fade.
        BossLauncher.bar.gameObject.SetActive(false);
        
        // The fade to white takes 400 fixed steps (1 / 0.0025), about 8 seconds at Unity's default
        // 0.02 s step. HP is checked again after the fade because the player can still die during
        // it.
        if(Health.HP > 0)
        {
            while(opacity < 1f)
            {
                DamageDisplayer.GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f,1.0f,1.0f, opacity);
                DamageDisplayer.SetActive(true);
                yield return new WaitForFixedUpdate();
                opacity += 0.0025f;
            }
            
            if(Health.HP > 0)
            {
                Movement.playerCanMove = false;
                yield return new WaitForSeconds(2f);
                // Records level 4 as completed and saves before loading the credits scene.
                Progress.Level4Completed = true;
                GameData.Save();
                SceneManager.LoadScene("Scenes/Credit");
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // After death, the first contact with a collider on the Floor layer plays the landing
        // sound; playedOnce blocks any repeat.
        if(BossDead && playedOnce == false)
        {
            if(collision.gameObject.layer == LayerMask.NameToLayer("Floor"))
            {
                SfxManager.SFX("pouet");
                playedOnce = true;
            }
        }
    }

    /// <summary>
    /// Runs one attack chosen by number and ends by setting boss_idle back to true. Only one block
    /// matches a given choice; choices outside 1 to 10 do nothing except toggle boss_idle.
    /// </summary>
    IEnumerator BossAttack(int choice)
    {
        boss_idle = false;

        if(choice == 1 || choice == 2 || choice == 5 || choice == 8) // attaque en frolant le sol
        {
            child.transform.rotation = new Quaternion(0f,0f,0f,0f);
            // Sorting order -1 draws the boss behind other sprites while it sweeps.
            child.GetComponent<SpriteRenderer>().sortingOrder = -1;
            if(player.transform.position.x < core.transform.position.x)
            {
                child.GetComponent<SpriteRenderer>().color = new Color(1f,0.4f,0.4f);
                while(transform.position.y > 4f)
                {
                    core.transform.Translate(new Vector3(0f, -0.2f, 0f));
                    child.transform.Rotate(new Vector3(0f, 0f, spin_fast));
                    yield return new WaitForFixedUpdate();
                }
                SfxManager.SFX("boss_saw");
                // Moves left 0.3 units per step until x is 300 or less; from the right base at
                // 334.22 that takes about 115 steps.
                while(transform.position.x > 300)
                {
                    child.transform.Rotate(new Vector3(0f, 0f, spin_fast));
                    core.transform.Translate(new Vector3(-0.3f, 0f, 0f));
                    // Each step, a crash object is turned off once its x falls below 302 and
                    // turned on while it lies between 302 and 332.
                    if(crashRight.transform.position.x < 302.0f) { crashRight.SetActive(false); }
                    if(crashLeft.transform.position.x < 302.0f) { crashLeft.SetActive(false); }
                    if(crashRight.transform.position.x < 332.0f && crashRight.transform.position.x > 302.0f) { crashRight.SetActive(true); }
                    if(crashLeft.transform.position.x < 332.0f && crashLeft.transform.position.x > 302.0f) { crashLeft.SetActive(true); }
                    yield return new WaitForFixedUpdate();
                }
                crashRight.SetActive(false);
                crashLeft.SetActive(false);
                child.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1f);
                while(transform.position.y < 8f)
                {
                    core.transform.Translate(new Vector3(0f, 0.2f, 0f));
                    child.transform.Rotate(new Vector3(0f, 0f, -spin_normal));
                    yield return new WaitForFixedUpdate();
                }
                
            }
            else
            {
                child.GetComponent<SpriteRenderer>().color = new Color(1f,0.4f,0.4f);
                while(transform.position.y > 4f)
                {
                    core.transform.Translate(new Vector3(0f, -0.2f, 0f));
                    child.transform.Rotate(new Vector3(0f, 0f, -spin_fast));
                    yield return new WaitForFixedUpdate();
                }
                SfxManager.SFX("boss_saw");
                // Mirror of the leftward sweep: it moves right until x reaches 334, and the crash
                // objects are turned off above 332.
                while(transform.position.x < 334.0f)
                {
                    child.transform.Rotate(new Vector3(0f, 0f, -spin_fast));
                    core.transform.Translate(new Vector3(0.3f, 0f, 0f));
                    if(crashRight.transform.position.x > 332.0f) { crashRight.SetActive(false); }
                    if(crashLeft.transform.position.x > 332.0f) { crashLeft.SetActive(false); }
                    if(crashRight.transform.position.x > 302.0f && crashRight.transform.position.x < 332.0f) { crashRight.SetActive(true); }
                    if(crashLeft.transform.position.x > 302.0f && crashLeft.transform.position.x < 332.0f) { crashLeft.SetActive(true); }
                    yield return new WaitForFixedUpdate();
                }
                crashRight.SetActive(false);
                crashLeft.SetActive(false);
                child.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1f);
                while(transform.position.y < 8f)
                {
                    core.transform.Translate(new Vector3(0f, 0.2f, 0f));
                    child.transform.Rotate(new Vector3(0f, 0f, spin_normal));
                    yield return new WaitForFixedUpdate();
                }
            }
            yield return new WaitForFixedUpdate();
        }

        if(choice == 3 || choice == 7) // attaque chauve-souris
        {
            child.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
            // Time.deltaTime is read once while the coroutine runs inside FixedUpdate, so step is
            // the fixed step times 12; at the default 0.02 s that is 0.24 units per step.
            float step = 12.0f * Time.deltaTime;
            child.GetComponent<SpriteRenderer>().color = new Color(0.5f,0.5f,0.5f,0.5f);
            child.GetComponent<BoxCollider2D>().enabled = false;
            attack_spin_on = true;
            while(core.transform.position.x != basePosition_center.x || core.transform.position.y != basePosition_center.y)
            {
                waitBoss = 0;
                transform.position = Vector2.MoveTowards(transform.position, basePosition_center, step);
                yield return new WaitForFixedUpdate();
            }

            // Runs alongside this coroutine; the 9-second wait below does not depend on when the
            // wave finishes.
            StartCoroutine(DAM_Attack());

            yield return new WaitForSeconds(9f);
            
            while(core.transform.position.x != basePosition_right.x || core.transform.position.y != basePosition_right.y)
            {
                transform.position = Vector2.MoveTowards(transform.position, basePosition_right, step);
                yield return new WaitForFixedUpdate();
            }
            attack_spin_on = false;
            child.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f, 1f);
            child.GetComponent<BoxCollider2D>().enabled = true;
            // The next attack comes about 150 fixed steps after this one instead of 300.
            waitBoss = 150;
            yield return new WaitForSeconds(0f);
        }

        if(choice == 4 || choice == 9) // attaque zeus (x3)
        {
            child.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
            GameObject TripleLaser = transform.Find("TripleLaser").gameObject;
            TripleLaser.SetActive(true);
            // As in the bat attack, this is 26 times the fixed step; at 0.02 s that is 0.52 units
            // per step.
            float step = 26.0f * Time.deltaTime;

            attack_spin_on = true;
            if(core.transform.position.x != basePosition_left.x || core.transform.position.y != basePosition_left.y)
            {
                while(core.transform.position.x != basePosition_center.x || core.transform.position.y != basePosition_center.y)
                {
                    waitBoss = 0;
                    transform.position = Vector2.MoveTowards(transform.position, basePosition_center, step);
                    yield return new WaitForFixedUpdate();
                }
            }
            while(core.transform.position.x != basePosition_left.x || core.transform.position.y != basePosition_left.y)
            {
                waitBoss = 0;
                transform.position = Vector2.MoveTowards(transform.position, basePosition_left, step);
                yield return new WaitForFixedUpdate();
            }

            GetRainbowed = true;
            StartCoroutine(Rainbow_Flash());

            for(int numberOfLaserFired = 1; numberOfLaserFired <= 3 && BossHP > 0; numberOfLaserFired++)
            {
                int triAttack = 0;
                waitBoss = 0;
                Vector3 currentLaserPosition = new Vector3(TripleLaser.transform.position.x, TripleLaser.transform.position.y, 0f);
                Vector3 currentPlayerPosition = new Vector3(player.transform.position.x, player.transform.position.y, 0f);
                step = 10.0f * Time.deltaTime;

                SfxManager.SFX("boss_beam");
                // Steps 0 to 43 aim the laser at the player's current position. Steps 44 to 80
                // stretch its x scale by 2 per step, 37 steps for a gain of 74, while the aim
                // stays fixed at the last player position.
                while(triAttack <= 80)
                {
                    if(triAttack > 43)
                    {
                        TripleLaser.transform.localScale = new Vector2(TripleLaser.transform.localScale.x + 2.0f, 1f);
                    }
                    else
                    {
                        currentPlayerPosition = new Vector3(player.transform.position.x, player.transform.position.y, 0f);
                        TripleLaser.transform.right = currentPlayerPosition - currentLaserPosition;
                    }
                    yield return new WaitForFixedUpdate();
                    triAttack++;
                }
                // The loop is entered with triAttack at 81 and runs 69 steps, moving the laser
                // along the vector taken at the last aim and scaled by 7 times deltaTime.
                while(triAttack >= 80 && triAttack < 150)
                {
                    TripleLaser.transform.position += (currentPlayerPosition - currentLaserPosition) * 7.0f * Time.deltaTime;
                    yield return new WaitForFixedUpdate();
                    triAttack++;
                }
                // The laser's local position and scale are reset so the next shot starts from the
                // boss.
                TripleLaser.transform.localPosition = new Vector3(0f, 0f, 0f);
                TripleLaser.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            StopCoroutine(Rainbow_Flash());
            // Clearing the flag makes Rainbow_Flash stop setting colors; the white tint on the
            // next lines then stays.
            GetRainbowed = false;
            attack_spin_on = false;
            TripleLaser.SetActive(false);
            child.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f, 1.0f);
            // The next attack comes about 200 fixed steps after this one.
            waitBoss = 100;
        }

        if(choice == 6 || choice == 10) // attaque attaque en frolant le sol (mais en vite)
        {
            attack_spin_on = true;
            child.GetComponent<SpriteRenderer>().color = new Color(0f,0.9038f,1f, 1f);
            child.GetComponent<SpriteRenderer>().sortingOrder = 5;
            StartCoroutine(FastBzz());
            StartCoroutine(BlueFog(true));
            yield return new WaitForSeconds(1f);

            // This step is not scaled by time, so each fixed step moves exactly 2 units.
            float step = 2.0f;
            if(player.transform.position.x < core.transform.position.x)
            {
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != fastBzz_position1.x || core.transform.position.y != fastBzz_position1.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, fastBzz_position1, step);
                    waitBoss = 0;
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.6f);
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != fastBzz_position2.x || core.transform.position.y != fastBzz_position2.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, fastBzz_position2, step);
                    waitBoss = 0;
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.6f);
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != fastBzz_position3.x || core.transform.position.y != fastBzz_position3.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, fastBzz_position3, step);
                    waitBoss = 0;
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.6f);
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != fastBzz_position4.x || core.transform.position.y != fastBzz_position4.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, fastBzz_position4, step);
                    waitBoss = 0;
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.6f);
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != fastBzz_position5.x || core.transform.position.y != fastBzz_position5.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, fastBzz_position5, step);
                    waitBoss = 0;
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.6f);
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != fastBzz_position6.x || core.transform.position.y != fastBzz_position6.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, fastBzz_position6, step);
                    waitBoss = 0;
                    yield return new WaitForFixedUpdate();
                }

                yield return new WaitForSeconds(0.6f);
                SfxManager.SFX("boss_bzz");
                // The return to the base does not zero waitBoss, unlike the waypoint moves.
                while(core.transform.position.x != basePosition_left.x || core.transform.position.y != basePosition_left.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, basePosition_left, step);
                    yield return new WaitForFixedUpdate();
                }
            }
            else
            {
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != fastBzz_position6.x || core.transform.position.y != fastBzz_position6.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, fastBzz_position6, step);
                    waitBoss = 0;
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.6f);
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != fastBzz_position5.x || core.transform.position.y != fastBzz_position5.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, fastBzz_position5, step);
                    waitBoss = 0;
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.6f);
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != fastBzz_position4.x || core.transform.position.y != fastBzz_position4.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, fastBzz_position4, step);
                    waitBoss = 0;
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.6f);
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != fastBzz_position3.x || core.transform.position.y != fastBzz_position3.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, fastBzz_position3, step);
                    waitBoss = 0;
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.6f);
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != fastBzz_position2.x || core.transform.position.y != fastBzz_position2.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, fastBzz_position2, step);
                    waitBoss = 0;
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.6f);
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != fastBzz_position1.x || core.transform.position.y != fastBzz_position1.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, fastBzz_position1, step);
                    waitBoss = 0;
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(0.6f);
                SfxManager.SFX("boss_bzz");
                while(core.transform.position.x != basePosition_right.x || core.transform.position.y != basePosition_right.y)
                {
                    transform.position = Vector2.MoveTowards(transform.position, basePosition_right, step);
                    yield return new WaitForFixedUpdate();
                }
            }
            // Starts the fog fade-out and waits one second before going back to the normal spin;
            // the fade itself takes about 104 steps.
            StartCoroutine(BlueFog(false));
            yield return new WaitForSeconds(1f);
            attack_spin_on = false;
            child.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f, 1f);
            // The next attack comes about 270 fixed steps after this one.
            waitBoss = 30;
        }
        boss_idle = true;
    }

    IEnumerator DAM_Attack()
    {
        // Places the wave at a fixed local offset from the boss and plays its sound from an
        // AudioSource found by path.
        DAMAttack.transform.localPosition = new Vector2(-56.80f, 2.274578f);
        DAMAttack.SetActive(true);
        GameObject.Find("/MapObject/Boss/DAMAttack/LittleDames (10) SFX").GetComponent<AudioSource>().PlayDelayed(0f);
        // Moves the wave right 0.3 units per fixed step until its world x reaches 424. waitBoss
        // stays at zero the whole time, so no new attack starts while the wave is on screen.
        while(DAMAttack.transform.position.x < 424f)
        {
            waitBoss = 0;
            DAMAttack.transform.Translate(new Vector2(0.3f, 0f));
            yield return new WaitForFixedUpdate();
        }
        DAMAttack.SetActive(false);
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// true fades the shared overlay to blue from alpha 0 to 0.65, and false fades it back to 0 and
    /// hides it. Each fade takes 104 fixed steps of 0.00625 (0.65 / 0.00625), and the end alpha is
    /// set exactly afterwards to remove float drift.
    /// </summary>
    IEnumerator BlueFog(bool toggle)
    {
        float opacity;
        if(toggle)
        {
            opacity = 0f;
            while(opacity < 0.65)
            {
                DamageDisplayer.GetComponent<UnityEngine.UI.Image>().color = new Color(0f, 0f, 3.5f, opacity);
                // The image is activated on every step in case other code has deactivated it
                // during the fade-in.
                DamageDisplayer.SetActive(true);
                yield return new WaitForFixedUpdate();
                opacity += 0.00625f;
            }
            DamageDisplayer.GetComponent<UnityEngine.UI.Image>().color = new Color(0f, 0f, 3.5f, 0.65f);
        }
        else
        {
            opacity = 0.65f;
            while(opacity > 0f)
            {
                DamageDisplayer.GetComponent<UnityEngine.UI.Image>().color = new Color(0f, 0f, 3.5f, opacity);
                yield return new WaitForFixedUpdate();
                opacity -= 0.00625f;
            }
            DamageDisplayer.GetComponent<UnityEngine.UI.Image>().color = new Color(0f, 0f, 3.5f, 0f);
            DamageDisplayer.SetActive(false);
        }
        yield return null;
    }

    IEnumerator FastBzz()
    {
        yield return null;
    }

    /// <summary>
    /// Cycles blue, red, green, yellow and magenta every 0.1 seconds. The flag is checked before
    /// each color, so once GetRainbowed is cleared no further color is set, and the tint the caller
    /// applies stays.
    /// </summary>
    IEnumerator Rainbow_Flash()
    {
        while(GetRainbowed == true)
        {
            if(GetRainbowed == true)
            {
                child.GetComponent<SpriteRenderer>().color = Color.blue;
                yield return new WaitForSeconds(0.1f);
            }
            if(GetRainbowed == true)
            {
                child.GetComponent<SpriteRenderer>().color = Color.red;
                yield return new WaitForSeconds(0.1f);
            }
            if(GetRainbowed == true)
            {
                child.GetComponent<SpriteRenderer>().color = Color.green;
                yield return new WaitForSeconds(0.1f);
            }
            if(GetRainbowed == true)
            {
                child.GetComponent<SpriteRenderer>().color = Color.yellow;
                yield return new WaitForSeconds(0.1f);
            }
            if(GetRainbowed == true)
            {
                child.GetComponent<SpriteRenderer>().color = Color.magenta;
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
    
}   
