/*
 * Moves the player and shares its state through static fields that the custom-mode, damage and
 * health components read and write. Start resets the jump counters and caches the Rigidbody2D,
 * Animator, sprite, camera, background and music source into statics, so those components rely on
 * it having run. FixedUpdate sets horizontal velocity from input or, in skate mode, from the skate
 * speed. Update records jump presses, refills jumps when grounded, applies jumps, scrolls the
 * background and calls LimitController, which caps velocity and marks a fall below the level.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    /// <summary>
    /// Speed and jump force are static, so values changed in custom mode persist; skate mode resets
    /// them to 7 and 23 in Start.
    /// </summary>
    public static float speed = 7f;
    public static float jumpForce = 23f;
    public static float moveInput;
    /// <summary>
    /// Counts jump presses since the player was last grounded; it only selects which jump sound
    /// plays.
    /// </summary>
    public static int jumpCount = 0;
    public static Rigidbody2D rb;
    public static SpriteRenderer hero_sprite;
    public static Animator hero_animator;
    public static AudioSource backgroundMusic;
    public static GameObject backgroundLayer;
    public static Camera playerCamera;
    public static bool facingDirection = true; //false - Left / true - Right
    public static bool doJump = false;
    public static bool playerCanMove = true;
    /// <summary>
    /// Jumps restored on landing. Start forces this to 1 unless Progress.EnBedaineActivated is set;
    /// otherwise it keeps its current static value.
    /// </summary>
    public static int extraJumpsValue = 1;
    /// <summary>
    /// Set by LimitController when the camera drops below -11; after that, FixedUpdate and the jump
    /// input stop reading input.
    /// </summary>
    private bool playerDead = false; //When player is dead

    // === ISGROUNDED === //
    public static bool isGrounded;
    /// <summary>
    /// The ground circle is used only in skate mode; other modes take isGrounded from GroundCheck.
    /// </summary>
    public Transform groundCheck;
    public Vector2 checkBoxSize;
    public float checkRadius;
    public LayerMask whatIsGround;
    public LayerMask whatIsDamage;

    // === JUMP === //
    public static int extraJumps;

    // === CUSTOM MODE === //
    public bool loadSkin;

    // === OTHER VARIABLES === //
    public static GameObject player;

    void Start()
    {
        // Only one extra jump unless Bedaine is activated
        if (Progress.EnBedaineActivated == false) { extraJumpsValue = 1; }

        // Global player options
        AudioListener.volume = Options.MasterVolume;

        // Reset jumps
        extraJumps = extraJumpsValue;
        jumpCount = 0;

        // Fetch Game Objects
        rb = GetComponent<Rigidbody2D>();
        hero_animator = GetComponent<Animator>();
        hero_sprite = GetComponent<SpriteRenderer>();
        playerCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        backgroundLayer = GameObject.Find("/Background");
        backgroundMusic = GetComponent<AudioSource>();

        // Modifications if currently in Skate mode
        if (Skate.currentlyInSkate == true)
        {
            // In skate mode the character is found by scene path, and the gravity scale is set on
            // that object's Rigidbody2D.
            player = GameObject.Find("/PlayerSkate/Character");
            speed = 7f;
            jumpForce = 23f;
            player.GetComponent<Rigidbody2D>().gravityScale = 7.2f;
        }
    }

    // Update is called before any physics calculation
    void FixedUpdate()
    {
        if (playerCanMove)
        {
            if (playerDead == false)
            {
                isGrounded = GroundCheck.isGrounded;
                if (Skate.currentlyInSkate)
                {
                    isGrounded = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsGround);
                }

                moveInput = Input.GetAxis("Horizontal");

                // In Home Run the player steers only while the run is not over and canGetDamage is
                // false; otherwise horizontal velocity is left unchanged.
                if (HomeRunManager.CurrentlyInHomeRun)
                {
                    // Move Left/Right
                    if (!HomeRunManager.HomeRunOver && !HomeRunManager.canGetDamage)
                    {
                        rb.velocity = new Vector2(moveInput * speed, rb.velocity.y);
                    }
                }
                else
                {
                    // Skating ignores horizontal input and moves at SkateSpeed times speed until
                    // Skate.Deady is set.
                    if (Skate.currentlyInSkate && !Skate.Deady)
                    {
                        // Move Left/Right
                        rb.velocity = new Vector2(Skate.SkateSpeed * speed, rb.velocity.y);
                    }
                    else
                    {
                        // Move Left/Right
                        rb.velocity = new Vector2(moveInput * speed, rb.velocity.y);
                    }
                }

                // Standard running direction
                if (!Skate.currentlyInSkate)
                {
                    // Zero input keeps the last facing; only the moving flag changes.
                    if (moveInput > 0)
                    {
                        Flip(1);
                    }
                    else if (moveInput < 0)
                    {
                        Flip(0);
                    }
                    if (moveInput == 0)
                    {
                        hero_animator.SetBool("isMoving", false);
                    }
                    else
                    {
                        hero_animator.SetBool("isMoving", true);
                    }
                }
            }
        }
        
    }

    // Update is called called at each frame (depending on framerate)
    void Update()
    {
        // Register the jump input
        if (playerCanMove)
        {
            if (playerDead == false)
            {
                // doJump is true only on the frame a press is detected, and each press raises
                // jumpCount.
                if (Input.GetKeyDown("space") || InputManager.Get("Jump"))
                {
                    doJump = true;
                    jumpCount += 1;
                }
                else
                {
                    doJump = false;
                }
            }
        }
        

        // Move the background with the player (parallax)
        if (LevelComplete.fixBackground == false)
        {
            if (HomeRunManager.CurrentlyInHomeRun)
            {
                // The background x follows the player more slowly than the player moves, and its y
                // is kept. Outside Home Run and skate, a player at x 12 puts it at 12 / 1.2 + 48 =
                // 58. In skate mode the background is not moved here.
                backgroundLayer.transform.position = new Vector2((transform.position.x / 1.0819f) - 16, backgroundLayer.transform.position.y);
            }
            else if (!Skate.currentlyInSkate)
            {
                backgroundLayer.transform.position = new Vector2((transform.position.x / 1.2f) + 48, backgroundLayer.transform.position.y);
            }
        }

        // Reset the jump if player has touched the ground
        if (isGrounded == true)
        {
            // Runs before the jump is applied. A press while grounded raises jumpCount, which is
            // reset to 0 here, so jump_0 plays. A later press in the air raises it to 1 and plays
            // jump_1, and a further press plays jump_2 only with Bedaine.
            extraJumps = extraJumpsValue;
            jumpCount = 0;
        }

        // Check if jump animation is needed
        if (rb.velocity.y != 0)
        {
            hero_animator.SetBool("isJumping", true);
            if (Skate.currentlyInSkate) { hero_animator.SetBool("isMoving", false); }
        }

        // Apply the jump velocity if a jump is left
        if (doJump == true && extraJumps > 0)
        {
            // Multiplying Vector2.up also sets x to 0, so horizontal motion stops until the next
            // FixedUpdate writes it again.
            rb.velocity = Vector2.up * jumpForce;

            if (jumpCount == 0) { SoundEffect.jump_0.Play(); }
            else if (jumpCount == 1) { SoundEffect.jump_1.Play(); }
            else if (Progress.EnBedaineActivated == true) { SoundEffect.jump_2.Play(); }

            extraJumps = extraJumps - 1;
        }
        
        // Detect if close to ground (jump animation)
        if (isGrounded == true)
        {
            hero_animator.SetBool("isJumping", false);
        }

        // Apply limits to player speed
        LimitController();

        // Kill player if fallen below the level
        if (playerDead && playerCanMove) { StartCoroutine(Health.KillPlayer()); }
    }

    void LimitController()
    {
        // Lowest limit
        if (playerCamera.transform.position.y < -11)
        {
            playerCamera.transform.position = new Vector3(playerCamera.transform.position.x, -11, -1);
            // Once this is set, Update starts Health.KillPlayer, which clears playerCanMove, so it
            // is started only once.
            playerDead = true;
        }

        // Custom mode skips every velocity cap, so speed and jump values set there above these
        // caps take full effect.
        if (!MenuNavigation.customMode)
        {
            // Mid limit
            if (rb.velocity.y < -20) { rb.velocity = new Vector2(rb.velocity.x, -20); }

            // Higher limit
            if (!HomeRunManager.CurrentlyInHomeRun)
            {
                // Outside Home Run, horizontal speed is held to ±7 and upward speed to 30, so the
                // default speed of 7 already sits at the cap.
                if (rb.velocity.x > 7) { rb.velocity = new Vector2(7, rb.velocity.y); }
                if (rb.velocity.x < -7) { rb.velocity = new Vector2(-7, rb.velocity.y); }
                if (rb.velocity.y > 30) { rb.velocity = new Vector2(rb.velocity.x, 30); }
            }
        }
    }

    /// <summary>
    /// Any value other than 0 or 1 leaves the facing unchanged.
    /// </summary>
    private void Flip(int direction)
    {
        // 0 = Left
        // 1 = Right
        if (direction == 1)
        {
            facingDirection = true;
            hero_sprite.flipX = false;
        }
        if (direction == 0)
        {
            facingDirection = false;
            hero_sprite.flipX = true;
        }
    }
}
