/*
 * Tests drive the scene through Program.Build and Program.Frame just as the host loop does, then
 * check the player's velocity, gravity, animator flags, spawn-point activity, the live bullets and
 * the recorded sounds. Each test calls Build first because the scene, time and played sounds are
 * static and shared between tests.
 */
using UnityEngine;
using Xunit;

public class JobTests
{
    static Rigidbody2D Body => Program.Player.GetComponent<Rigidbody2D>();

    static BulletController[] Bullets => Object.FindObjectsOfType<BulletController>();

    static void AssertView(bool sideScroll)
    {
        var flags = Program.Player.GetComponent<Animator>().Parameters;
        // Side view expects gravity scale 5, IsSideScroll set and only the side spawn point
        // active; top-down expects zero gravity and the opposite flags.
        Assert.Equal((sideScroll ? 5f : 0f, sideScroll, !sideScroll, sideScroll, !sideScroll), (Body.gravityScale, flags["IsSideScroll"],
            flags["IsTopDown"], Program.SpawnPointSideScroll.activeSelf, Program.SpawnPointTopDown.activeSelf));
    }

    [Fact]
    public void SideViewMovesHorizontallyUnderGravity()
    {
        Program.Build();
        Body.velocity = new Vector2(0, -3);
        Program.Frame("0.5 1 0 0");
        // Horizontal input 0.5 must give x velocity 5, while y keeps its -3 and the vertical input
        // of 1 has no effect.
        Assert.Equal(new Vector2(5, -3), Body.velocity);
        AssertView(true);
    }

    [Fact]
    public void XSwitchesToOverheadOnlyFromSideViewAndZBack()
    {
        Program.Build();
        // Z in side view changes nothing, X switches to overhead, a second X stays overhead, and Z
        // switches back.
        foreach (var (key, overhead) in new[] { ("Z", false), ("X", true), ("X", true), ("Z", false) })
        {
            Program.Frame("0 0 0 0 " + key);
            Assert.Equal(overhead, Program.Player.GetComponent<SIdeScrollMovement>().GetIsDimensionChanged());
        }
    }

    [Fact]
    public void OverheadViewMovesFreelyWithoutGravity()
    {
        Program.Build();
        Program.Frame("0 0 0 0 X");
        Program.Frame("1 -0.5 0 0");
        Assert.Equal(new Vector2(10, -5), Body.velocity);
        AssertView(false);
    }

    [Fact]
    public void ClickFiresFromTheActiveSpawnPointTowardTheCursorWithASoundIfAny()
    {
        Program.Build("Shot1", "Shot2");
        // Cursor (4, 6) minus the side spawn (1, 2) is (3, 4), of length 5, so the bullet's right
        // axis is (0.6, 0.8).
        Program.Frame("0 0 4 6 click");
        var bullet = Assert.Single(Bullets).transform;
        Assert.Equal((new Vector2(1, 2), new Vector2(0.6f, 0.8f)), (bullet.position, bullet.right));
        var (clip, point) = Assert.Single(AudioSource.Played);
        Assert.Equal((true, new Vector2(1, 2)), (clip.name is "Shot1" or "Shot2", point));

        Program.Build();
        Program.Frame("0 0 0 0 X");
        // From the top-down spawn (-1, -2) to (-4, 2) is (-3, 4), giving (-0.6, 0.8); this Build
        // has no clips, so no sound may play.
        Program.Frame("0 0 -4 2 click");
        bullet = Assert.Single(Bullets).transform;
        Assert.Equal((new Vector2(-1, -2), new Vector2(-0.6f, 0.8f)), (bullet.position, bullet.right));
        Assert.Empty(AudioSource.Played);
    }

    [Fact]
    public void BulletFliesAlongItsRightAxisAndIsGoneAfterTwoSeconds()
    {
        Program.Build();
        Program.Frame("0 0 4 6 click");
        Program.Frame("0 0 0 0");
        // (9, 12) is the right axis (0.6, 0.8) times 15.
        Assert.Equal(new Vector2(9, 12), Assert.Single(Bullets).GetComponent<Rigidbody2D>().velocity);
        // The bullet must survive until just before two seconds and be gone just after; the
        // margins avoid relying on the exact sum of 0.02 steps.
        while (Time.time < 1.9f)
        {
            Program.Frame("0 0 0 0");
        }
        Assert.Single(Bullets);
        while (Time.time < 2.1f)
        {
            Program.Frame("0 0 0 0");
        }
        Assert.Empty(Bullets);
    }
}
