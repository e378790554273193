/*
 * Loads each level and checks how its hazards and platforms move and act, by step counts,
 * positions, velocities, counted sounds and parenting. Hazards that wait to be seen are switched
 * on and off with Host.Visible, and contacts are made with Host.Touch.
 */
using System;
using UnityEngine;
using Xunit;

public class HazardTests : SceneTest
{
    static void StartLevel(int n)
    {
        Host.Load("Level" + n);
        Host.Step();
    }

    static Vector3 At(string path) => Find(path).transform.position;

    /// <summary>
    /// Reads a z rotation in degrees from the quaternion: a turn of θ about z has z = sin(θ/2) and
    /// w = cos(θ/2), so 10° gives atan2 of 5°, doubled to 10.
    /// </summary>
    static double Angle(string path) => 2 * Math.Atan2(Find(path).transform.rotation.z, Find(path).transform.rotation.w) * 180 / Math.PI;

    [Fact]
    public void MoversTurnAtTheirDistanceAndSpinnersTurnEachStep()
    {
        StartLevel(1);
        // Ten steps after the load the walker is at x 50.5, the lift at y 1.5, and the wheel and
        // ball at 10° and 30°.
        Host.Step(9);
        Assert.Equal(50.5f, At("/MapObject/Walker/Enemy").x, 3);
        Assert.Equal(1.5f, At("/MapObject/Lift").y, 3);
        Assert.Equal(10, Angle("/MapObject/SpikeWheel"), 3);
        Assert.Equal(30, Angle("/MapObject/SpikeBall"), 3);

        // Tracks the walker's highest x and the lift's lowest y over 150 steps; the small margins
        // past 56 and 0 let a mover pass its bound a little before turning, and moving back by
        // more than 1 shows it did turn.
        float maxX = 0, minY = 10;
        for (int i = 0; i < 150; i++)
        {
            Host.Step();
            maxX = Math.Max(maxX, At("/MapObject/Walker/Enemy").x);
            minY = Math.Min(minY, At("/MapObject/Lift").y);
        }
        Assert.InRange(maxX, 56f, 56.06f);
        Assert.True(At("/MapObject/Walker/Enemy").x < maxX - 1);
        Assert.InRange(minY, -0.06f, 0f);
        Assert.True(At("/MapObject/Lift").y > minY + 1);
    }

    [Fact]
    public void SpikeJumpAndNinjaActOnlyWhileVisible()
    {
        StartLevel(2);
        // 200 unseen steps bring no spike jump and no ninja eyes.
        Host.Step(200);
        Assert.Equal(0, Sounds("spikeJump"));
        Assert.Null(Find("/MapObject/Ninja/Eyes"));

        Host.Visible(Find("/MapObject/SpikeJump"), true);
        Host.Visible(Find("/MapObject/Ninja"), true);
        // Once seen, the eyes appear within 21 steps; the star comes on step 51, already two moves
        // of 0.24 left of x 100.
        Host.Step(21);
        Assert.NotNull(Find("/MapObject/Ninja/Eyes"));
        Host.Step(29);
        Assert.Null(Find("/MapObject/Ninja/NinjaStar(Clone)"));
        Host.Step();
        GameObject star = Find("/MapObject/Ninja/NinjaStar(Clone)");
        Assert.Equal(1, Sounds("Star"));
        Assert.Equal(100 - 2 * 0.24f, star.transform.position.x, 3);
        // The spike jumps on step 151 after becoming visible, at 15 upward.
        Host.Step(99);
        Assert.Equal(0, Sounds("spikeJump"));
        Host.Step();
        // A Unity object tests false once destroyed, so the star outlives step 151 and is gone 100
        // steps later.
        Assert.True(star);
        Assert.Equal(15f, Find("/MapObject/SpikeJump").GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(1, Sounds("spikeJump"));
        Host.Step(100);
        Assert.False(star);

        // Hidden again, the spike stops jumping.
        Host.Visible(Find("/MapObject/SpikeJump"), false);
        Host.Step(200);
        Assert.Equal(1, Sounds("spikeJump"));
    }

    [Fact]
    public void UltramarShootsTowardThePlayerAndIsRemovedBelowTheMap()
    {
        StartLevel(3);
        Host.Step(200);
        Host.Visible(Find("/MapObject/Ultramar"), true);
        Host.Step();
        // The shot goes toward the player, left and down at (−4, −11.3); with the player moved to
        // x 200 no shot comes for 160 steps, and the next, 161 steps after the first, goes right
        // with the sprite flipped.
        Assert.Equal(new Vector2(-4f, -11.3f), Find("/MapObject/Ultramar").GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, Sounds("ultramar"));

        Find("/Player/Character").transform.position = new Vector3(200, 0, 0);
        Host.Step(160);
        Assert.Equal(1, Sounds("ultramar"));
        Host.Step();
        Assert.Equal(new Vector2(4f, -11.3f), Find("/MapObject/Ultramar").GetComponent<Rigidbody2D>().velocity);
        Assert.True(Find("/MapObject/Ultramar").GetComponent<SpriteRenderer>().flipX);

        // Placed at y −101 it is removed within one step.
        Find("/MapObject/Ultramar").transform.position = new Vector3(110, -101, 0);
        Host.Step();
        Assert.Null(Find("/MapObject/Ultramar"));
    }

    [Fact]
    public void ThwompDropsOnThePlayerAndIsReadyOnceLanded()
    {
        StartLevel(4);
        var thwomp = Find("/MapObject/ThwompDames").GetComponent<ThwompDames>();
        // A staying contact with the player drops the thwomp, which turns non-kinematic and not
        // ready; placed at y 0.2 it lands, becomes ready and plays its sound.
        Host.Touch(thwomp.gameObject, Find("/Player/Character"), "Stay");
        Assert.False(thwomp.ready);
        Assert.False(thwomp.GetComponent<Rigidbody2D>().isKinematic);
        Host.Step(5);
        Assert.False(thwomp.ready);

        thwomp.transform.position = new Vector3(130, 0.2f, 0);
        Host.Step();
        Assert.True(thwomp.ready);
        Assert.Equal(1, Sounds("thwompDames"));
    }
}

public class PlatformTests : SceneTest
{
    static void StartLevel(int n)
    {
        Host.Load("Level" + n);
        Host.Step();
    }

    [Fact]
    public void FallingPlatformSinksAfterItsFirstContactDownToTheBottom()
    {
        StartLevel(3);
        GameObject platform = Find("/MapObject/FallingPlatform");
        // Untouched for ten steps the platform keeps y 2; after two contacts the drop expected ten
        // steps later is eleven moves of 0.039.
        Host.Step(10);
        Assert.Equal(2f, platform.transform.position.y);
        Host.Touch(Find("/Player/Character"), platform);
        Host.Touch(Find("/Player/Character"), platform);
        Host.Step(10);
        Assert.Equal(2 - 11 * 0.039f, platform.transform.position.y, 3);

        // From y −99.98 one move of 0.039 gives −100.019, and the other four steps leave it there,
        // so it stops once below −100.
        platform.transform.position = new Vector3(120, -99.98f, 0);
        Host.Step(5);
        Assert.Equal(-100.019f, platform.transform.position.y, 3);
    }

    [Fact]
    public void LiftCarriesWhatLandsOnItAndHandsItBack()
    {
        StartLevel(1);
        GameObject lift = Find("/MapObject/Lift"), player = Find("/Player/Character"), enemy = Find("/MapObject/Walker/Enemy");
        GameObject ball = Scenes.Make("/Ball", typeof(BoxCollider2D));
        // Touching the lift reparents the player, the enemy's Walker parent (not the enemy itself)
        // and a bare collider object to it.
        foreach (GameObject rider in new[] { player, enemy, ball }) Host.Touch(rider, lift);
        Assert.Same(lift.transform, player.transform.parent);
        Assert.Same(lift.transform, Find("/MapObject/Lift/Walker").transform.parent);
        Assert.Same(lift.transform, ball.transform.parent);

        float y = player.transform.position.y;
        Host.Step(5);
        // In five steps the rider sinks 0.25 with the lift, 0.05 a step.
        Assert.Equal(y - 0.25f, player.transform.position.y, 3);

        // On exit each goes back to its parent from before; the ball, made at the root, gets none.
        foreach (GameObject rider in new[] { player, enemy, ball }) Host.Touch(rider, lift, "Exit");
        Assert.Same(Find("/Player").transform, player.transform.parent);
        Assert.Same(Find("/MapObject").transform, Find("/MapObject/Walker").transform.parent);
        Assert.Null(ball.transform.parent);
    }

    [Fact]
    public void CloudPuzzleOpensTheDoorsRaisesTheWallAndBoostsTheSecondBallOnce()
    {
        StartLevel(4);
        Triggers triggers = Find("/Triggers").GetComponent<Triggers>();
        // The first ball alone at x 165 leaves door 1 at y 3; the second opens it to about −1
        // within 50 steps and is pushed along x at 4.45.
        triggers.firstBall.transform.position = new Vector3(165, 0, 0);
        Host.Step(20);
        Assert.Equal(3f, Find("/Door1").transform.position.y);

        triggers.secondBall.transform.position = new Vector3(165, 0, 0);
        Host.Step(50);
        Assert.InRange(Find("/Door1").transform.position.y, -1.1f, -1f);
        Assert.Equal(4.45f, triggers.secondBall.GetComponent<Rigidbody2D>().velocity.x, 3);

        // The player at x 181 raises the spike wall to y 37.9 within 200 steps; the third ball at
        // its spot lowers door 2 to about 0.
        Find("/Player/Character").transform.position = new Vector3(181, 0, 0);
        Host.Step(200);
        Assert.Equal(37.9f, Find("/Grid Movable/RaisingSpike").transform.position.y);

        triggers.thirdBall.transform.position = new Vector3(228.4f, 36.4f, 0);
        Host.Step(40);
        Assert.InRange(Find("/Door2").transform.position.y, -0.1f, 0f);
    }
}
