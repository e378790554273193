// The endless skate run.
using UnityEngine;

public static partial class Scenes
{
    static void Skate()
    {
        // The score reads the mode flag that escape clears, so it runs before Skate in a frame.
        ScoreCalculator score = Score(null, 4);
        var skate = Add<Skate>("/Skate");
        Add<AudioSource>("/PlayerSkate");
        // /PlayerSkate already exists from the line above, so Player builds Character beneath it.
        // Player also adds the background and floor.
        GameObject player = Player("/PlayerSkate").gameObject;
        player.AddComponent<EdgeCollider2D>();
        // This fills in the player that Score was given as null.
        skate.player = score.player = player;
        skate.skateHitbox = Make("/PlayerSkate/Character/SkateHitbox", typeof(BoxCollider2D));
        skate.UpperHitbox = Make("/PlayerSkate/Character/UpperHitbox", typeof(BoxCollider2D));
        skate.SkateAlone = Make("/PlayerSkate/Character/SkateAlone", typeof(Rigidbody2D));
        skate.Crash = Make("/PlayerSkate/Character/Crash");
        Add<SkateWheel>("/PlayerSkate/Character/Wheel");
        // These UI objects get only a Canvas here; the Health and Timer scripts that LevelBase
        // adds are not used in this scene.
        foreach (string ui in new[] { "Health", "Timer", "Level" }) Add<Canvas>("/UI/" + ui);
        RetryMenuAndSounds();
        skate.form = LeaderboardForm();

        var ramp = Make("/MapObject/Ramp", typeof(BoxCollider2D), typeof(SkateRamp)).GetComponent<SkateRamp>();
        ramp.GetComponent<BoxCollider2D>().isTrigger = true;
        ramp.transform.position = new Vector3(40, 1, 0);
        ramp.Ramp = Make("/MapObject/Ramp/Slope", typeof(PolygonCollider2D));
        // The slope collider starts disabled.
        ramp.Ramp.GetComponent<PolygonCollider2D>().enabled = false;
        var beer = Make("/MapObject/Beer", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SkateBeer)).GetComponent<SkateBeer>();
        beer.GetComponent<BoxCollider2D>().isTrigger = true;
        beer.transform.position = new Vector3(60, 2, 0);
        (beer.wing0, beer.wing1) = (Art<Sprite>("wing0"), Art<Sprite>("wing1"));
        beer.ScoreUp = Make("/MapObject/Beer/ScoreUp");
        // The cone sits on the floor top at y -0.5 and hurts through the Damager layer.
        Hazard("/MapObject/Cone", 80, -0.5f);

        // These objects are deactivated last, after all children exist, because Make looks objects
        // up with GameObject.Find, which skips inactive objects.
        skate.SkateAlone.SetActive(false);
        beer.ScoreUp.SetActive(false);
        skate.form.SetActive(false);
    }
}
