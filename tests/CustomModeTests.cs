/*
 * Opens custom mode from the title menu and checks the live tuning keys, their bounds and bars,
 * healing and prop spawning. Hold presses a key for a given number of steps and releases it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CustomModeTests : SceneTest
{
    static void Hold(string key, int steps)
    {
        Host.Press(key);
        Host.Step(steps);
        Host.Release(key);
    }

    static float Bar(string name) => Find("/UI/Custom_" + name + "/bar").GetComponent<RectTransform>().sizeDelta.x;

    [Fact]
    public void TheFifthTitleEntryOpensALevelWhereSpeedIsTunedPropsArePickedAndSpawned()
    {
        (MenuNavigation.menuPosition, Progress.LastLevelLaunched, CustomMode.customPropSelection) = (1, 1, 1);
        Host.Load("TitleScreen");
        Host.Step(181);
        foreach (string key in new[] { "return", "down", "down", "down", "down", "return", "return" }) Host.Tap(key);
        Assert.True(MenuNavigation.customMode);
        Assert.Equal("Level1", Host.SceneName);
        Host.Step();
        Assert.NotNull(Find("/UI/Custom_Props"));

        Hold("[3]", 9);
        // Nine held steps of [3] add three increments of 1.09 to the base speed 7, and the bar
        // scales speed so that 120 fills 250 units.
        Assert.Equal(7 + 3 * 1.09f, Movement.speed, 3);
        Assert.Equal(Movement.speed * 250 / 120, Bar("Speed"), 3);
        Hold("right", 2);
        Assert.Equal(Movement.speed, Movement.rb.velocity.x, 3);

        Health.HP = 1;
        Host.Tap("h");
        Assert.Equal(3, Health.HP);

        // [-] then + move the prop choice away from 1 and back.
        Host.Tap("[-]");
        Assert.Equal("prop_ultramar", Get<Image>("/UI/Custom_Props/image").sprite.name);
        Host.Tap("+");
        Assert.Equal(1, CustomMode.customPropSelection);
        // The click spawns the chosen prop at the camera's x and y with z 0.
        Host.Mouse(640, 360);
        Host.Click();
        Host.Step();
        Vector3 camera = Find("/Player/Character/Main Camera").transform.position;
        Assert.Equal(new Vector3(camera.x, camera.y, 0), Find("Dames(Clone)").transform.position);

        // Reloading keeps the tuned speed.
        Host.Load("Level1");
        Host.Step();
        Assert.Equal(7 + 3 * 1.09f, Movement.speed, 3);
    }

    [Fact]
    public void TuningStopsAtItsBoundsAndTheUIIsHiddenOutsideCustomMode()
    {
        Host.Load("Level1");
        Host.Step();
        Assert.Null(Find("/UI/Custom_Speed"));

        MenuNavigation.customMode = true;
        Host.Load("Level1");
        // Each value stops at its bounds: speed 0 to 120, jump force 0 to 150, gravity scale 0 to
        // 20, whose bar is full at 250. Starting just under a top, three steps must clamp instead
        // of passing it.
        Hold("[1]", 30);
        Assert.Equal(0f, Movement.speed);
        Movement.speed = 119.5f;
        Hold("[3]", 3);
        Assert.Equal(120f, Movement.speed);
        Hold("[4]", 60);
        Assert.Equal(0f, Movement.jumpForce);
        Movement.jumpForce = 149.5f;
        Hold("[6]", 3);
        Assert.Equal(150f, Movement.jumpForce);
        Hold("[7]", 130);
        Assert.Equal(0f, Movement.rb.gravityScale);
        Movement.rb.gravityScale = 19.9f;
        Hold("[9]", 3);
        Assert.Equal(20f, Movement.rb.gravityScale);
        Assert.Equal(250f, Bar("Gravity"));
    }
}
