// The level objects that the levels place and that custom mode spawns from its prefabs.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Sets the world position with z 0 and returns the same object, so builders can chain calls on
    /// it.
    /// </summary>
    static GameObject At(GameObject go, float x, float y)
    {
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>Hurts the player whose damage circle meets it.</summary>
    static GameObject Hazard(string path, float x, float y)
    {
        // Make reuses an existing object at the path, so the components are added to it. The
        // Damager layer is the mask that Player gives Movement and Damage as whatIsDamage.
        GameObject hazard = Make(path, typeof(BoxCollider2D));
        hazard.layer = LayerMask.NameToLayer("Damager");
        return At(hazard, x, y);
    }

    static GameObject Soap(string path, float x, float y)
    {
        GameObject soap = Make(path, typeof(BoxCollider2D), typeof(LifeSoap));
        // As a trigger, the soap is detected on contact but does not block movement.
        soap.GetComponent<BoxCollider2D>().isTrigger = true;
        return At(soap, x, y);
    }

    /// <summary>
    /// Tagged is the extension method defined further down this file.
    /// </summary>
    static GameObject Dames(string path, float x, float y) => At(Make(path, typeof(BoxCollider2D), typeof(Rigidbody2D)), x, y).Tagged("Enemy");

    static GameObject Walker(string path, float x, float y) => At(Make(path, typeof(BoxCollider2D), typeof(MoveLeftRight)), x, y).Tagged("Enemy");

    /// <summary>A platform moved by MoveUpDown or MoveLeftRight that carries what lands on it.</summary>
    static GameObject Lift(string path, float x, float y, Type mover)
    {
        // The mover argument is a component type added along with the others, for example
        // typeof(MoveUpDown) or typeof(MoveLeftRight).
        GameObject lift = At(Make(path, typeof(BoxCollider2D), mover, typeof(CollisionDetect)), x, y).Tagged("Platform");
        // Only a MoveUpDown mover has side set to 0. A MoveLeftRight mover keeps its default.
        if (lift.GetComponent<MoveUpDown>() is MoveUpDown upDown) upDown.side = 0;
        return lift;
    }

    static GameObject SpikeBallProp(string path, float x, float y)
    {
        // The ball root has no collider. The child Hitbox carries the damage, and because At sets
        // world positions, it sits at the same x and y as the ball.
        GameObject ball = At(Make(path, typeof(SpikeBall)), x, y);
        Hazard(path + "/Hitbox", x, y).AddComponent<Destroy>();
        return ball;
    }

    static GameObject NinjaProp(string path, float x, float y)
    {
        var ninja = Hazard(path, x, y).AddComponent<Ninja>();
        ninja.eyes = Make(path + "/Eyes", typeof(SpriteRenderer));
        ninja.eyes.SetActive(false);
        // The star template is built at the fixed root /NinjaStar, whatever the ninja's path, and
        // its hitbox at 0,0. The finished template then becomes the ninja's prefab.
        Make("/NinjaStar/Star", typeof(AudioSource), typeof(SpriteRenderer));
        Hazard("/NinjaStar/Hitbox", 0, 0).AddComponent<Destroy>();
        ninja.prefab = Host.Prefab(Find("/NinjaStar"));
        return ninja.gameObject;
    }

    static GameObject UltramarProp(string path, float x, float y)
    {
        GameObject shot = At(Make(path, typeof(Ultramar), typeof(Rigidbody2D), typeof(SpriteRenderer)), x, y);
        Hazard(path + "/Hitbox", x, y).AddComponent<Destroy>();
        return shot;
    }

    static GameObject FallingPlatformProp(string path, float x, float y)
    {
        GameObject platform = At(Make(path, typeof(BoxCollider2D), typeof(FallingPlatform)), x, y).Tagged("Platform");
        // The component's platform field points back at its own object.
        platform.GetComponent<FallingPlatform>().platform = platform;
        return platform;
    }

    /// <summary>Drops while the player is in its trigger; its body hurts.</summary>
    static GameObject ThwompProp(string path, float x, float y)
    {
        // The root is a trigger, so the player entering it is detected without being blocked. It
        // is kinematic, so gravity does not move it. The part that hurts is the separate Body
        // child.
        var thwomp = At(Make(path, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ThwompDames)), x, y).GetComponent<ThwompDames>();
        thwomp.GetComponent<BoxCollider2D>().isTrigger = true;
        thwomp.GetComponent<Rigidbody2D>().isKinematic = true;
        thwomp.groundCheck = Make(path + "/GroundCheck").transform;
        // The ground check sits one unit below the thwomp and uses a 0.3 radius against the Floor
        // layer.
        thwomp.groundCheck.localPosition = new Vector3(0, -1, 0);
        (thwomp.checkRadius, thwomp.whatIsGround) = (0.3f, LayerMask.GetMask("Floor"));
        Hazard(path + "/Body", x, y);
        return thwomp.gameObject;
    }

    /// <summary>
    /// This works as an extension method only because Scenes is a static, non-generic class.
    /// </summary>
    static GameObject Tagged(this GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    /// <summary>Custom mode's tuning bars and prop picker, with a sprite and a prefab for each prop.</summary>
    static void CustomModeUI()
    {
        var custom = Add<CustomMode>("/CustomMode");
        // RectTransform goes into the object's constructor through Make, so each bar is created
        // with it.
        foreach (string bar in new[] { "Gravity", "Jump", "Speed" }) Make($"/UI/Custom_{bar}/bar", typeof(RectTransform));
        Make("/UI/Custom_Heal");
        Add<Image>("/UI/Custom_Props/image");
        (custom.prop_dames, custom.prop_fallingPlatform, custom.prop_movingPlatformVertical, custom.prop_movingPlatformHorizontal, custom.prop_ninja) =
            (Art<Sprite>("prop_dames"), Art<Sprite>("prop_fallingPlatform"), Art<Sprite>("prop_movingPlatformVertical"), Art<Sprite>("prop_movingPlatformHorizontal"), Art<Sprite>("prop_ninja"));
        (custom.prop_soap, custom.prop_spike, custom.prop_spikeBall, custom.prop_thwompDames, custom.prop_ultramar) =
            (Art<Sprite>("prop_soap"), Art<Sprite>("prop_spike"), Art<Sprite>("prop_spikeBall"), Art<Sprite>("prop_thwompDames"), Art<Sprite>("prop_ultramar"));
        // Each prefab is built at its own root path at 0,0 with the same builders the levels use.
        // This runs for every level through LevelBase.
        custom.prefab_dames = Host.Prefab(Dames("/Dames", 0, 0));
        custom.prefab_fallingPlatform = Host.Prefab(FallingPlatformProp("/FallingPlatform", 0, 0));
        custom.prefab_movingPlatformVertical = Host.Prefab(Lift("/MovingPlatformVertical", 0, 0, typeof(MoveUpDown)));
        custom.prefab_movingPlatformHorizontal = Host.Prefab(Lift("/MovingPlatformHorizontal", 0, 0, typeof(MoveLeftRight)));
        custom.prefab_ninja = Host.Prefab(NinjaProp("/Ninja", 0, 0));
        custom.prefab_soap = Host.Prefab(Soap("/LifeSoap", 0, 0));
        custom.prefab_spike = Host.Prefab(Hazard("/Spike", 0, 0));
        // The spike prefab gets CustomDamager, as the level spike does in Level.
        custom.prefab_spike.AddComponent<CustomDamager>();
        custom.prefab_spikeBall = Host.Prefab(SpikeBallProp("/SpikeBall", 0, 0));
        custom.prefab_thwompDames = Host.Prefab(ThwompProp("/ThwompDames", 0, 0));
        custom.prefab_ultramar = Host.Prefab(UltramarProp("/Ultramar", 0, 0));
    }
}
