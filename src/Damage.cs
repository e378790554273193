using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Detects hazards by overlap circles, triggers and collisions, and runs the hurt sequence;
/// damageAnim keeps the sequence from overlapping itself.
/// </summary>
public class Damage : MonoBehaviour
{
    public bool damageAnim;
    public static bool isDamaged;

    public Transform groundCheck;
    public Transform headCheck;
    public float checkRadius;
    public LayerMask whatIsDamage;
    public static float xForce;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // What is for getting damaged
        isDamaged = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsDamage);
        // The head circle is only checked when the feet circle found nothing; either hit counts.
        if (!isDamaged) { isDamaged = Physics2D.OverlapCircle(headCheck.position, checkRadius, whatIsDamage); }
        if (Skate.isDamaged) { isDamaged = true; }

        // Damage anim
        if (isDamaged) { GetDamaged(); }
    }

    void OnTriggerEnter2D(Collider2D trigger)
    {
        if (trigger.gameObject.name == "TripleLaser") { GetDamaged(); }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Detect the enemy tag
        bool dodamage = false;
        if (collision.gameObject.tag == "Enemy") { dodamage = true; }
        // Also catches objects whose first child carries the Enemy tag, not only the collided
        // object itself.
        if (collision.transform.childCount > 0) { if (collision.transform.GetChild(0).tag == "Enemy") { dodamage = true; } }

        if (dodamage)
        {
            // [Only for Home Run] Get "damaged" by the flag (end level)
            if (HomeRunManager.HomeRunOver)
            {
                // The Home Run end launch replaces the velocity before GetDamaged runs, so
                // knockback scales with finalDamageY and damageReceived instead of the usual
                // throw.
                Movement.hero_sprite.flipX = true;
                Movement.rb.velocity = Vector3.zero;
                Movement.rb.velocity = new Vector2((HomeRunManager.finalDamageY * 2.5f) + (HomeRunManager.damageReceived * 2), -30);
            }

            // Get Hurt
            GetDamaged();

            // [For projectiles] "get" damaged by the bullet it collided with (destroy self)
            if (collision.gameObject.layer == LayerMask.NameToLayer("EnemyProjectile")) { Destroy(collision.gameObject); }
        }
    }

    // For Home Run mode
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (HomeRunManager.CurrentlyInHomeRun)
        {
            bool dodamage = false;
            if (collision.gameObject.tag == "Enemy") { dodamage = true; }

            if (dodamage)
            {
                // Get Hurt
                GetDamaged();
            }
        }
    }

    // General Get Damaged "Door" (IEnumerator)
    public void GetDamaged()
    {
        StartCoroutine(GetDamaged_Anim());
    }

    IEnumerator GetDamaged_Anim()
    {
        // Set immediately and cleared only at the end, so hits during the 0.5 s wait are ignored.
        if (!damageAnim)
        {
            // Auto-close the Damage Anim "Door"
            damageAnim = true;

            
            // Play the hurt sound if the player is not dead
            if (!GetComponent<Animator>().GetBool("isDead"))
            { 
                SfxManager.SFX("ouch");
            }


            // Other cases
            bool SkateDamage = false;

            // Perform Anim only if
            if (HomeRunManager.CurrentlyInHomeRun)
            {
                // Player Flash Anim
                StartCoroutine(GetDamagedFlash_Anim());
            }
            else if (Skate.currentlyInSkate)
            {
                if (!SkateDamage)
                {
                    Skate.Deady = true;
                    Movement.playerCanMove = false;

                    // Player Flash Anim
                    StartCoroutine(GetDamagedFlash_Anim());



                    // = Player Knockout Anim (vertical, not slide) = //
                    Movement.hero_animator.SetBool("isMoving", false);
                    Movement.hero_animator.SetBool("isJumping", false);
                    Movement.hero_animator.SetBool("isDead", true);

                    // Stop the rigidbody from EFFECTING the gravity acceleration (press against the ground without bouncing off)
                    Movement.rb.sharedMaterial = null;

                    // "Delete" the rigidbody effects
                    yield return new WaitForFixedUpdate();
                    Movement.rb.constraints = RigidbodyConstraints2D.None;
                    Movement.rb.velocity = new Vector2(-(Skate.SkateSpeed * 7), Movement.rb.velocity.y);

                    // Wait a fraction before continuing
                    yield return new WaitForFixedUpdate();

                    // Give reaction physics force
                    Movement.rb.AddForce(new Vector2(-100, 40), ForceMode2D.Impulse);
                    SkateDamage = true;


                }
            }
            else
            {
                // Variablelizing xForce to know when flipped
                if (Movement.facingDirection) { xForce = -9f; } else { xForce = 9f; }

                Movement.playerCanMove = false;
                // Spends one extra jump so the player cannot jump straight out of the knockback.
                Movement.extraJumps -= 1;

                // Player Flash Anim
                StartCoroutine(GetDamagedFlash_Anim());

                // Little throw force
                Movement.rb.velocity = new Vector2(xForce, 20f);

                yield return new WaitForSeconds(0.5f);
                Movement.hero_sprite.color = Color.white;

                // We got hurt
                if (Health.HP > 0)
                {
                    Health.HP = Health.HP - 1;
                    Movement.playerCanMove = true;
                }
            }


            // Auto-open the Damage Anim "Door"
            damageAnim = false;
        }
    }



    /// <summary>
    /// Four red/white blinks at 0.05 s each, about 0.35 s in all, ending on white.
    /// </summary>
    IEnumerator GetDamagedFlash_Anim()
    {
        Movement.hero_sprite.color = Color.red;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.white;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.red;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.white;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.red;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.white;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.red;
        yield return new WaitForSeconds(.05f);
        Movement.hero_sprite.color = Color.white;
    }

}
