using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

// One class, as the stand-in's state is static.
public class GameTests
{
    static void Load(int scene, int x = 0, int y = 0)
    {
        PlayerPrefs.SetInt("playerX", x);
        PlayerPrefs.SetInt("playerY", y);
        Time.timeScale = 1;
        Start(scene);
    }

    static (bool, float) Paused => (menu.windowPause.activeSelf, Time.timeScale);

    [Fact]
    public void LevelStartsAtSavedPoint()
    {
        Load(1, 3, 2);
        Assert.Equal(new Vector3(3, 2), player.transform.position);
    }

    [Fact]
    public void AAndDTilt()
    {
        Load(1);
        Tap(KeyCode.A, 0.5f);
        Tap(KeyCode.D, 0.2f);
        // A held for 0.5 s against D for 0.2 s, a net 0.3 s, is expected to end at 30 degrees.
        Assert.Equal(30, player.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void SpaceChargesOnJumpSurfaceAndJumpsAlongUp()
    {
        // x 25 is beyond the ground, which spans x from -20 to 20.
        Load(1, 25);
        Tap(KeyCode.Space, 1);
        Assert.Equal((false, 5f), (gm.onJumpUI.activeSelf, player.jumpForce));
        Frame();

        Load(1);
        player.transform.eulerAngles = new(0, 0, 30);
        Input.Press(KeyCode.Space);
        Frame(1);
        Frame(1);
        Assert.Equal((true, 0.5f, new Vector3(0.5f, 0.5f)), (gm.onJumpUI.activeSelf, gm.jumpPlusArrow.fillAmount, gm.bgLight.localScale));
        Tap(KeyCode.Space);
        Frame();
        Assert.False(gm.onJumpUI.activeSelf);
        // With the tilt at 30 degrees, Transform.up is (-sin 30, cos 30) = (-0.5, 0.866); times
        // maxJumpForce 11 that gives (-5.5, 9.53).
        Assert.Equal("(-5.5, 9.53)", body.velocity.ToString());
    }

    [Fact]
    public void LandingFromTheAirArmsTheRocket()
    {
        Load(1, 25);
        Touch(ground, new(25, -1));
        Assert.Equal((false, null), (rocket.isGrounded, animator.trigger));

        Load(1);
        Touch(ground, new(0, -1));
        Assert.Equal(new Vector3(0, -1), SceneManager.objects.Find(o => o.name == "Dust(Clone)").transform.position);
        Assert.Equal(("isLand", true, true), (animator.trigger, player.isGrounded, rocket.isGrounded));
    }

    [Fact]
    public void RocketFollowsTheMouseAndBoostsOncePerLanding()
    {
        Input.mousePosition = new(800, 250);
        Load(1);
        Touch(ground, new(0, -1));
        Tap(KeyCode.Escape);
        // This click falls in a paused frame, and the rocket is expected to stay armed through it.
        Input.Click();
        Frame();
        menu.play();
        Assert.True(rocket.isGrounded);
        Assert.Equal(new Vector3(0, -2), rocket.transform.position);
        for (var click = 0; click < 2; click++)
        {
            Input.Click();
            Frame();
            // (0, 4) matches force 4 on the unit mass; the second click must leave it unchanged,
            // since the rocket is no longer armed after the first.
            Assert.Equal((new Vector2(0, 4), "isShoot", false), (body.velocity, animator.trigger, rocket.isGrounded));
            Assert.Contains(SceneManager.objects, o => o.name == "Shoot(Clone)");
        }
    }

    [Fact]
    public void FinishFromAboveEndsTheLevel()
    {
        Load(1, 3);
        var box = end.GetComponent<Collider2D>();
        player.transform.position = new(30, 0);
        // (30, 1.5) is the bottom edge of the finish box, centred at (30, 2) and 1 high, so this
        // contact comes from below.
        Touch(box, new(30, 1.5f));
        Assert.Null(end.anim.played);

        body.velocity = new(1, 1);
        player.transform.position = new(30, 4);
        Touch(box, new(30, 2.5f));
        Assert.Equal((new Vector3(30, 3.5f), default(Vector2), "end", (0, 0)), (player.transform.position, body.velocity, end.anim.played, Saved()));
        Frame(2.2f);
        Assert.Equal("Menu", menu.gameObject.name);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Load(0);
        Tap(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);

        Load(1);
        Tap(KeyCode.Escape);
        Assert.Equal((true, 0f), Paused);
        Tap(KeyCode.Escape);
        Assert.Equal((false, 1f), Paused);
        Tap(KeyCode.Escape);
        menu.play();
        Assert.Equal((false, 1f), Paused);
    }

    [Fact]
    public void SaveThenNextStartAtSavedPoint()
    {
        Load(1);
        Tap(KeyCode.Escape);
        player.transform.position = new(5.3f, 0.7f);
        menu.save();
        Assert.Equal((false, 1f), Paused);
        menu.chooseScene(1);
        Frame();
        Assert.Equal(new Vector3(5, 0), player.transform.position);
    }

    [Fact]
    public void NewGameZeroesSavedPoint()
    {
        Load(0, 4, 4);
        menu.newGame();
        Assert.Equal((0, 0), Saved());
    }

    [Fact]
    public void SceneChoiceDirectAndAnimated()
    {
        Load(0);
        Time.timeScale = 0;
        menu.chooseSceneCourPlus(1);
        // The scene choice is expected to set the time scale back to 1, so this 0.9 s frame
        // advances time and the switch falls between 0.9 s and 1.1 s.
        Frame(0.9f);
        Assert.Equal((1f, "transition", "Menu"), (Time.timeScale, menu.anim.played, menu.gameObject.name));
        Frame(0.2f);
        Assert.Equal("Pause", menu.gameObject.name);
        Time.timeScale = 0;
        menu.chooseScene(0);
        Assert.Equal((1f, "Menu"), (Time.timeScale, menu.gameObject.name));
    }

    [Fact]
    public void CursorParticleFollowsTheMouse()
    {
        Input.mousePosition = new(1000, 600);
        Load(0);
        // (1000, 600) maps to world (10 - 8, 6 - 4.5) = (2, 1.5).
        Assert.Equal(new Vector3(2, 1.5f), menu.particleMouse.position);
    }

    [Fact]
    public void HelpHover()
    {
        Load(0);
        menu.helpMenuActivate(help);
        Assert.Equal("helpHighlighted", help.played);
        menu.helpMenuDis(help);
        Assert.Equal("helpNormal", help.played);
    }

    [Fact]
    public void ExitQuits()
    {
        var quit = false;
        // The handler stays on the static event after this test ends.
        Application.quitting += () => quit = true;
        Load(0);
        menu.Exit();
        Assert.True(quit);
    }
}
