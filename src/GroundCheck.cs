using UnityEngine;

/// <summary>
/// Feeds a single static flag, so only one GroundCheck trigger should exist at a time or they
/// overwrite each other.
/// </summary>
public class GroundCheck : MonoBehaviour
{
    public static bool isGrounded = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Called when a other collider is in this trigger collider
    private void OnTriggerStay2D(Collider2D col)
    {
        // Any of the three tests counts as floor; the same test must stay in OnTriggerExit2D or
        // the flag can stick on or off.
        if (col.gameObject.name == "Floor" || col.gameObject.tag == "Platform" || col.gameObject.layer == LayerMask.NameToLayer("Floor"))
        {
            isGrounded = true;
        }
    }

    // Called when a other collider is not anymore in the trigger collider
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name == "Floor" || col.gameObject.tag == "Platform" || col.gameObject.layer == LayerMask.NameToLayer("Floor"))
        {
            // Leaving one floor collider clears the flag even if another is still touched; the
            // next OnTriggerStay2D sets it back.
            isGrounded = false;
        }
    }
}
