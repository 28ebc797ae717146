/*
 * xUnit tests that build level 1 through Program.Build, drive it with Hold and Touch, and check
 * the player, zombie, camera, pickups, music and menu. xUnit runs the constructor before each
 * test, so each test starts on a freshly loaded level. Static Time and Application fields survive
 * LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Program;
using static UnityEngine.Engine;

public class tests
{
    GameObject player => Find("player");
    GameObject zombie => Find("zombie");

    public tests()
    {
        SceneManager.build = Build;
        SceneManager.LoadScene(1);
        // One frame lets every script's Start run before a test acts.
        Hold("wait", 1);
    }

    static Vector2 Velocity(GameObject o) => o.GetComponent<Rigidbody2D>().velocity;
    static bool Anim(GameObject o, string name) => o.GetComponent<Animator>().GetBool(name);

    [Fact]
    public void MenuPlaysAndQuits()
    {
        SceneManager.LoadScene(0);
        var menu = Find("menu").GetComponent<mainmenu>();
        menu.QuitGame();
        menu.PlayGame();
        Assert.True(Application.hasQuit && SceneManager.GetActiveScene().buildIndex == 1);
    }

    [Fact]
    public void MenuKeepsLastSelection()
    {
        SceneManager.LoadScene(0);
        var events = UnityEngine.EventSystems.EventSystem.current;
        events.SetSelectedGameObject(Find("Play"));
        Hold("wait", 1);
        events.SetSelectedGameObject(null);
        Hold("wait", 1);
        Assert.Equal("Play", events.currentSelectedGameObject.name);
    }

    [Fact]
    public void MusicPlays() => Assert.True(Find("music").GetComponent<AudioSource>().isPlaying);

    [Fact]
    public void PlayerRunsAndFaces()
    {
        Hold("right", 1);
        Assert.Equal(10, Velocity(player).x, 0);
        // Doubling the frame length must leave the running speed at 10.
        Time.deltaTime = 1 / 30f;
        Hold("right", 1);
        Time.deltaTime = 1 / 60f;
        Assert.Equal(10, Velocity(player).x, 0);
        // Running right turns the x scale to -1 and sets the running float to 1.
        Assert.Equal((-1f, 1f), (player.transform.localScale.x, player.GetComponent<Animator>().values["running"]));
    }

    [Fact]
    public void PlayerJumpsOnceUntilGround()
    {
        Hold("jump", 2);
        Assert.True(Anim(player, "jump") && Velocity(player).y < 6);
        Touch(player, Find("ground"));
        Hold("jump", 1);
        Assert.True(Velocity(player).y > 10);
    }

    [Fact]
    public void JumpTurnsToFallAndIdleWaitsForLanding()
    {
        Hold("jump", 1);
        // While the body still rises, the physics step clears this contact, so the body stays
        // airborne and idle must stay off.
        Touch(player, Find("ground"));
        Hold("wait", 1);
        Assert.False(Anim(player, "idle"));
        Hold("wait", 40);
        Assert.True(Anim(player, "fall") && !Anim(player, "jump"));
        Touch(player, Find("ground"));
        Hold("wait", 1);
        Assert.True(Anim(player, "idle"));
    }

    [Fact]
    public void TrapReturnsToLastCheckpoint()
    {
        Hold("right", 9);
        var died = player.transform.position;
        Touch(player, Find("trap"));
        // After 9 running frames, the dead body must mark the death spot and the player must
        // return to its start at x 3.
        Assert.True(Find("deadbody").transform.position == died && player.transform.position.x == 3);
        Touch(player, Find("checkpoint"));
        Touch(player, Find("trap"));
        // A touched checkpoint is removed and becomes the new return point at x 8.
        Assert.True(Find("checkpoint") == null && player.transform.position.x == 8);
    }

    [Fact]
    public void AppleIsTaken()
    {
        Touch(player, Find("apple"));
        Assert.Null(Find("apple"));
    }

    [Fact]
    public void ExitLoadsNextLevel()
    {
        Touch(player, Find("exit"));
        // The exit's tag, "nextlevel", must lead to scene 2.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ZombieRepeatsAFrameLater()
    {
        Hold("right", 2);
        var run = Velocity(player).x;
        Hold("wait", 1);
        Assert.True(Velocity(zombie).x == run && zombie.transform.localScale.x == -1);
        Hold("jump", 3);
        // The zombie copies the player's velocity one frame late, so it lacks one gravity step of
        // 9.81/60 ≈ 0.164.
        Assert.Equal(Velocity(player).y + 9.81 / 60, Velocity(zombie).y, 3);
        Assert.True(Anim(zombie, "jump"));
        Touch(zombie, Find("ground"));
        Hold("jump", 2);
        Assert.True(Velocity(zombie).y > 10);
    }

    [Fact]
    public void ZombieJumpsAfterFiveSeconds()
    {
        // 301 frames of 1/60 s pass five seconds by one frame.
        Hold("wait", 301);
        Assert.True(Velocity(zombie).y > 0);
    }

    [Fact]
    public void CameraClosesATenthOfTheGap()
    {
        var camera = Find("camera").transform;
        var x = camera.position.x;
        Hold("wait", 1);
        // With the player at x 3, a camera at x 1 should move to 1.2.
        Assert.Equal(x + (3 - x) * 0.1, camera.position.x, 4);
    }
}
