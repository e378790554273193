/*
 * Drives a sandbox mode that acts only while MenuNavigation.customMode is set. Start either caches
 * the three setting bars and the prop preview image, or hides every custom-mode panel. Update
 * refills health while H is held, cycles a wrapping prop index with the minus and plus keys, shows
 * the matching sprite and, on left click, spawns the matching prefab at the mouse. FixedUpdate
 * nudges the shared Movement speed, jump force and gravity scale with keypad keys, clamps each to
 * its range and resizes the three bars to show the new values.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomMode : MonoBehaviour
{
    // For setting Gravity/Jump/Speed
    public int waitEsti;
    /// <summary>
    /// Bar rectangles whose widths FixedUpdate rescales; in custom mode Start replaces them with
    /// the "bar" children found under /UI.
    /// </summary>
    public RectTransform Custom_Gravity;
    public RectTransform Custom_Jump;
    public RectTransform Custom_Speed;

    // For spawning props
    public static int customPropSelection = 1;

    /// <summary>
    /// Preview object whose Image sprite Update swaps to match customPropSelection.
    /// </summary>
    public GameObject Custom_Props_Gen;

    /// <summary>
    /// Sprites here and prefabs below pair up by selection index, from 1 for dames to 10 for
    /// ultramar, so adding a prop means extending both if-chains and the wrap bound of 10 together.
    /// </summary>
    public Sprite prop_dames;
    public Sprite prop_fallingPlatform;
    public Sprite prop_movingPlatformVertical;
    public Sprite prop_movingPlatformHorizontal;
    public Sprite prop_ninja;
    public Sprite prop_soap;
    public Sprite prop_spike;
    public Sprite prop_spikeBall;
    public Sprite prop_thwompDames;
    public Sprite prop_ultramar;

    public GameObject prefab_dames;
    public GameObject prefab_fallingPlatform;
    public GameObject prefab_movingPlatformVertical;
    public GameObject prefab_movingPlatformHorizontal;
    public GameObject prefab_ninja;
    public GameObject prefab_soap;
    public GameObject prefab_spike;
    public GameObject prefab_spikeBall;
    public GameObject prefab_thwompDames;
    public GameObject prefab_ultramar;

    // Start is called before the first frame update
    void Start()
    {
        // The mode is read once, when this component starts, and both branches look objects up by
        // absolute scene path; GameObject.Find returns only active objects.
        if (MenuNavigation.customMode)
        {
            // Get rhythm bars for Jump/Speed/Gravity
            Custom_Gravity = GameObject.Find("/UI/Custom_Gravity/bar").GetComponent<RectTransform>();
            Custom_Jump = GameObject.Find("/UI/Custom_Jump/bar").GetComponent<RectTransform>();
            Custom_Speed = GameObject.Find("/UI/Custom_Speed/bar").GetComponent<RectTransform>();
            // Get selected props display
            Custom_Props_Gen = GameObject.Find("/UI/Custom_Props/image");
        }
        else
        {
            // Hide custom mode UI
            GameObject.Find("/UI/Custom_Gravity").SetActive(false);
            // Deactivating the parent panels also makes their children, such as the bars and the
            // prop image, unfindable by later GameObject.Find calls.
            GameObject.Find("/UI/Custom_Jump").SetActive(false);
            GameObject.Find("/UI/Custom_Speed").SetActive(false);
            GameObject.Find("/UI/Custom_Heal").SetActive(false);
            GameObject.Find("/UI/Custom_Props").SetActive(false);
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        if (MenuNavigation.customMode)
        {
            // Refill HP while holding H in custom mode
            if (Input.GetKey("h")) { Health.HP = 3; }

            /* ====== Custom Mode Prop Picker ====== */
            // = Selector with the minus/plus keys //
            if (Input.GetKeyDown(KeyCode.KeypadMinus) || Input.GetKeyDown(KeyCode.Minus)) { customPropSelection--; }
            if (Input.GetKeyDown(KeyCode.KeypadPlus) || Input.GetKeyDown(KeyCode.Plus)) { customPropSelection++; }
            // Limiters
            if (customPropSelection < 1) { customPropSelection = 10; }
            // Wraps instead of clamping: minus at 1 gives 0, which becomes 10, and plus at 10
            // gives 11, which becomes 1. The index is static, so the last choice carries over to
            // the next instance of this component.
            if (customPropSelection > 10) { customPropSelection = 1; }

            // = Change the sprite //
            if (customPropSelection == 1) { Custom_Props_Gen.GetComponent<Image>().sprite = prop_dames; }
            // The sprite is reassigned every frame even when the selection is unchanged; exactly
            // one branch matches because the index is kept within 1 to 10.
            if (customPropSelection == 2) { Custom_Props_Gen.GetComponent<Image>().sprite = prop_fallingPlatform; }
            if (customPropSelection == 3) { Custom_Props_Gen.GetComponent<Image>().sprite = prop_movingPlatformVertical; }
            if (customPropSelection == 4) { Custom_Props_Gen.GetComponent<Image>().sprite = prop_movingPlatformHorizontal; }
            if (customPropSelection == 5) { Custom_Props_Gen.GetComponent<Image>().sprite = prop_ninja; }
            if (customPropSelection == 6) { Custom_Props_Gen.GetComponent<Image>().sprite = prop_soap; }
            if (customPropSelection == 7) { Custom_Props_Gen.GetComponent<Image>().sprite = prop_spike; }
            if (customPropSelection == 8) { Custom_Props_Gen.GetComponent<Image>().sprite = prop_spikeBall; }
            if (customPropSelection == 9) { Custom_Props_Gen.GetComponent<Image>().sprite = prop_thwompDames; }
            if (customPropSelection == 10) { Custom_Props_Gen.GetComponent<Image>().sprite = prop_ultramar; }

            // = Drop object where the mouse is located with the Left Click //
            if (Input.GetMouseButtonDown(0))
            {
                var DropObjectPosition = Input.mousePosition;
                // ScreenToWorldPoint treats z as the distance in front of the camera, so the prop
                // appears one world unit in front of Camera.main under the cursor.
                DropObjectPosition.z = 1f;
                Vector3 DropObject = Camera.main.ScreenToWorldPoint(DropObjectPosition);
                
                // = Spawn the selected prop //
                if (customPropSelection == 1) { Instantiate(prefab_dames, DropObject, Quaternion.identity); }
                // Each click adds a new unparented instance with no rotation; earlier spawns are
                // left in place.
                if (customPropSelection == 2) { Instantiate(prefab_fallingPlatform, DropObject, Quaternion.identity); }
                if (customPropSelection == 3) { Instantiate(prefab_movingPlatformVertical, DropObject, Quaternion.identity); }
                if (customPropSelection == 4) { Instantiate(prefab_movingPlatformHorizontal, DropObject, Quaternion.identity); }
                if (customPropSelection == 5) { Instantiate(prefab_ninja, DropObject, Quaternion.identity); }
                if (customPropSelection == 6) { Instantiate(prefab_soap, DropObject, Quaternion.identity); }
                if (customPropSelection == 7) { Instantiate(prefab_spike, DropObject, Quaternion.identity); }
                if (customPropSelection == 8) { Instantiate(prefab_spikeBall, DropObject, Quaternion.identity); }
                if (customPropSelection == 9) { Instantiate(prefab_thwompDames, DropObject, Quaternion.identity); }
                if (customPropSelection == 10) { Instantiate(prefab_ultramar, DropObject, Quaternion.identity); }
            }
        }
    }

    /// <summary>
    /// Runs on the physics step, so the adjustment rate does not depend on frame rate. waitEsti
    /// cycles 0, 1, 2, and the keypad keys act only when it is 0, so a held key changes a value on
    /// one step in three.
    /// </summary>
    void FixedUpdate()
    {
        if (MenuNavigation.customMode)
        {
            // = Build Gravity/Jump/Speed //
            if (Input.GetKey(KeyCode.Keypad1) && waitEsti == 0) { Movement.speed -= 1.09f; if (Movement.speed < 0) { Movement.speed = 0; } }
            if (Input.GetKey(KeyCode.Keypad3) && waitEsti == 0) { Movement.speed += 1.09f; if (Movement.speed > 120) { Movement.speed = 120; } }
            // Jump force moves by 1.32 per applied step and is held within 0 to 150.
            if (Input.GetKey(KeyCode.Keypad4) && waitEsti == 0) { Movement.jumpForce -= 1.32f; if (Movement.jumpForce < 0) { Movement.jumpForce = 0; } }
            if (Input.GetKey(KeyCode.Keypad6) && waitEsti == 0) { Movement.jumpForce += 1.32f; if (Movement.jumpForce > 150) { Movement.jumpForce = 150; } }

            // Gravity scale is changed directly on the player's shared Rigidbody2D and held within
            // 0 to 20, so the change takes effect on the next physics step.
            if (Input.GetKey(KeyCode.Keypad7) && waitEsti == 0) { Movement.rb.gravityScale -= 0.18f; if (Movement.rb.gravityScale < 0) { Movement.rb.gravityScale = 0; } }
            if (Input.GetKey(KeyCode.Keypad9) && waitEsti == 0) { Movement.rb.gravityScale += 0.18f; if (Movement.rb.gravityScale > 20) { Movement.rb.gravityScale = 20; } }

            // Each width is the value times 250 divided by its maximum, so a bar is 250 units wide
            // at its cap; a speed of 7 gives 7 * 250 / 120 ≈ 14.6. The height stays 11.
            Custom_Gravity.sizeDelta = new Vector2(Movement.rb.gravityScale * 250 / 20, 11);
            Custom_Jump.sizeDelta    = new Vector2(Movement.jumpForce * 250 / 150, 11);
            Custom_Speed.sizeDelta   = new Vector2(Movement.speed * 250 / 120, 11);

            // The counter goes from 2 to 3 and is reset to 0, which gives the three-step cycle
            // that gates the keypad keys.
            waitEsti += 1;
            if (waitEsti > 2) { waitEsti = 0; }
        }
    }
}
