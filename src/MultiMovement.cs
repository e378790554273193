/*
 * Moves the networked multiplayer hero. FixedUpdate sets the horizontal velocity from input, or
 * from the skate speed, and updates facing and the walk animation. Update turns jump presses into
 * jumps, moves the parallax background, resets jumps on landing and applies the speed and fall
 * limits. Most references are static, so other scripts can reach the current hero through this
 * class, and they point at whichever instance ran Start last. Falling far enough to drag the
 * camera below y = -11 marks the player dead and starts Health.KillPlayer.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class MultiMovement : MonoBehaviour
{
    public float speed;
    public float jumpForce;
    public static float moveInput;

    public static Rigidbody2D rb;
    public static SpriteRenderer hero_sprite;
    public static Animator hero_animator;

    public static AudioSource backgroundMusic;

    public static GameObject backgroundLayer;

    public static Camera playerCamera;

    private bool playerDead;

    public static bool isGrounded;
    public Transform groundCheck;
    public Vector2 checkBoxSize;
    public float checkRadius;
    public LayerMask whatIsGround;

    public LayerMask whatIsDamage;

    /// <summary>
    /// Counts presses since last grounded and picks which jump sound plays. Landing resets it to 0.
    /// </summary>
    public static int jumpCount = 0;
    /// <summary>
    /// Remaining jumps. It is refilled to extraJumpsValue, which is 1, on every frame spent
    /// grounded.
    /// </summary>
    public static int extraJumps;
    public static int extraJumpsValue = 1;

    public static bool facingDirection = true;
    /// <summary>
    /// True only on the frame a jump is pressed, because any frame without a press clears it.
    /// </summary>
    public static bool doJump = false;
    public static bool playerCanMove = true;

    public bool loadSkin;
    void Start()
    {
        AudioListener.volume = Options.MasterVolume;
        extraJumps = extraJumpsValue;
        rb = GetComponent<Rigidbody2D>();
        hero_animator = GetComponent<Animator>();
        hero_sprite = GetComponent<SpriteRenderer>();
        playerCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        backgroundLayer = GameObject.Find("/Background");
        backgroundMusic = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        if (playerCanMove && !playerDead)
        {
            // Ground is detected with a circle of checkRadius at groundCheck, tested against
            // whatIsGround.
            isGrounded = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsGround);
            moveInput = Input.GetAxis("Horizontal");

            if (HomeRunManager.CurrentlyInHomeRun)
            {
                // During a home run, input moves the hero only before the run is over and while
                // canGetDamage is false. Otherwise the current x velocity is left as it is.
                if (!HomeRunManager.HomeRunOver && !HomeRunManager.canGetDamage)
                {
                    rb.velocity = new Vector2(moveInput * this.speed, rb.velocity.y);
                }
            }
            else if (Skate.currentlyInSkate && !Skate.Deady)
            {
                // Skating ignores input, and the hero moves at a constant SkateSpeed times speed.
                rb.velocity = new Vector2(Skate.SkateSpeed * this.speed, rb.velocity.y);
            }
            else
            {
                rb.velocity = new Vector2(moveInput * this.speed, rb.velocity.y);
            }

            // Facing and the walk animation are skipped while skating, so the sprite keeps its
            // last direction.
            if (!Skate.currentlyInSkate)
            {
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

    private void Update()
    {
        if (playerCanMove && !playerDead)
        {
            if (Input.GetKeyDown("space") || InputManager.Get("Jump"))
            {
                doJump = true;
                jumpCount++;
            }
            else
            {
                doJump = false;
            }
        }

        if (!LevelComplete.fixBackground)
        {
            if (HomeRunManager.CurrentlyInHomeRun)
            {
                backgroundLayer.transform.position = new Vector2(transform.position.x / 1.0819f - 16, backgroundLayer.transform.position.y);
            }
            else if (!Skate.currentlyInSkate)
            {
                // Parallax: the background follows the hero at a scaled x. Outside home runs, a
                // hero at x = 12 puts the background at 12 / 1.2 + 48 = 58.
                backgroundLayer.transform.position = new Vector2(transform.position.x / 1.2f + 48, backgroundLayer.transform.position.y);
            }
        }

        // Runs after the press counter was raised. A press made while grounded therefore ends with
        // jumpCount 0 before the jump check, and plays jump_0.
        if (isGrounded)
        {
            extraJumps = extraJumpsValue;
            jumpCount = 0;
        }

        if (rb.velocity.y != 0)
        {
            hero_animator.SetBool("isJumping", true);
            if (Skate.currentlyInSkate)
            {
                hero_animator.SetBool("isMoving", false);
            } 
        }

        if (doJump && extraJumps > 0)
        {
            // Replaces the whole velocity, including x, with a straight upward one. FixedUpdate
            // restores the horizontal speed on its next step.
            rb.velocity = Vector2.up * jumpForce;

            if (jumpCount == 0)
            {
                SoundEffect.jump_0.Play();
            }
            else if (jumpCount == 1)
            {
                SoundEffect.jump_1.Play();
            } 
            else
            {
                SoundEffect.jump_2.Play();
            }

            extraJumps--;
        }

        if (isGrounded)
        {
            hero_animator.SetBool("isJumping", false);
        }

        // Applied after the jump, so a large jumpForce is still capped at 30 upward outside home
        // runs.
        LimitController();

        // Death is set only in LimitController. Once it is set, the movement and jump input
        // branches stop running.
        if (playerDead && playerCanMove)
        {
            StartCoroutine(Health.KillPlayer());
        }
    }

    private void LimitController()
    {
        // Pins the camera at y = -11 and marks the hero dead.
        if (playerCamera.transform.position.y < -11)
        {
            playerCamera.transform.position = new Vector3(playerCamera.transform.position.x, -11, -1);
            playerDead = true;
        }

        if (rb.velocity.y < -20)
        {
            rb.velocity = new Vector2(rb.velocity.x, -20);
        }

        // Home runs are exempt from the ±7 horizontal cap and the 30 upward cap, but the -20 fall
        // cap still applies.
        if (!HomeRunManager.CurrentlyInHomeRun)
        {
            if (rb.velocity.x > 7f)
            {
                rb.velocity = new Vector2(7, rb.velocity.y);
            }
            if (rb.velocity.x < -7f)
            {
                rb.velocity = new Vector2(-7, rb.velocity.y);
            }

            if (rb.velocity.y > 30f)
            {
                rb.velocity = new Vector2(rb.velocity.x, 30);
            }
        }
    }

    /// <summary>
    /// 1 faces right, with the sprite unflipped. Any other value faces left, with the sprite
    /// flipped.
    /// </summary>
    void Flip(int direction)
    {
        if (direction == 1)
        {
            facingDirection = true;
            hero_sprite.flipX = false;
        } else
        {
            facingDirection = false;
            hero_sprite.flipX = true;
        }
    }
}
