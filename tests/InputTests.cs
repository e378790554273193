/*
 * Checks that gamepad buttons map to named actions and that a stick tilt counts as one press until
 * the axis returns to zero. The Options test relies on this to move one row per push.
 */
using UnityEngine;
using Xunit;

public class InputTests : SceneTest
{
    [Fact]
    public void GamepadButtonsMapToActionsAndSticksReportOnePressUntilTheyRest()
    {
        // The in-use flags are statics that outlive scenes, so they are cleared here to start with
        // both axes at rest.
        InputManager.v_isAxisInUse = InputManager.h_isAxisInUse = false;
        Host.Press("joystick button 0");
        Assert.True(InputManager.Get("Valid"));
        Assert.True(InputManager.Get("Jump"));
        Assert.False(InputManager.Get("Back"));
        Host.Step();
        Assert.False(InputManager.Get("Valid"));
        Assert.True(InputManager.GetKeep("Valid"));
        Host.Release("joystick button 0");

        Host.Axis("Vertical", 0.6f);
        Host.Axis("Horizontal", 0.6f);
        Assert.False(InputManager.Get("Up"));
        Assert.True(InputManager.Get("Right"));
        Assert.False(InputManager.Get("Right"));
        // Easing back to 0.3 does not count as rest. Only 0 rearms Right, and -0.6 then reports
        // Left at once.
        Host.Axis("Horizontal", 0.3f);
        Host.Axis("Horizontal", 0.6f);
        Assert.False(InputManager.Get("Right"));
        Host.Axis("Horizontal", 0);
        Assert.False(InputManager.Get("Right"));
        Host.Axis("Horizontal", -0.6f);
        Assert.True(InputManager.Get("Left"));
        Assert.True(InputManager.GetKeep("Left"));
        // Both axes end at zero so the next test starts at rest.
        Host.Axis("Horizontal", 0);
        Host.Axis("Vertical", 0);
    }

    [Fact]
    public void TheOptionsMenuFollowsTheStickAndBackLeaves()
    {
        Host.Load("Options");
        Host.Axis("Vertical", -1);
        // Holding the stick for three steps moves one row, from 1 to 2. After a step at rest, the
        // next push reaches 3.
        Host.Step(3);
        Assert.Equal(2, MenuOptionsNavigation.menuOptionPosition);
        Host.Axis("Vertical", 0);
        Host.Step();
        Host.Axis("Vertical", -1);
        Host.Step();
        Host.Axis("Vertical", 0);
        Assert.Equal(3, MenuOptionsNavigation.menuOptionPosition);
        Host.Tap("joystick button 6");
        Assert.Equal("TitleScreen", Host.SceneName);
    }
}
