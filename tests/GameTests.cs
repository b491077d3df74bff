using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    static GameObject Begin(int level)
    {
        Engine.build = Level.Build;
        SceneManager.LoadScene(level);
        Engine.Frame(0.1f);
        return Level.craft;
    }

    static void Hit(string tag) => Engine.Contact(Level.craft, new GameObject { tag = tag });

    static int Active() => SceneManager.GetActiveScene().buildIndex;

    static string Seen(GameObject c) => c.GetComponent<AudioSource>().clip?.name + ":" + string.Join(",", Level.particles.Where(p => p.isPlaying).Select(p => p.name));

    [Fact]
    public void SpaceThrustsUpAndWinsOverAWhichWinsOverD()
    {
        var c = Begin(0);
        Engine.Frame(0.1f, KeyCode.Space, KeyCode.A);
        Assert.Equal(100, c.GetComponent<Rigidbody>().relativeForce.y);
        Assert.Equal(0, c.transform.eulerAngles.z);
        Assert.Equal("boost:center", Seen(c));
        Engine.Frame(0.1f, KeyCode.A, KeyCode.D);
        Assert.Equal(10, c.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void AAndDTurnWithTheirParticlesAndReleaseStopsEverything()
    {
        var c = Begin(0);
        Engine.Frame(0.1f, KeyCode.A);
        Assert.Equal("boost:right", Seen(c));
        Engine.Frame(0.2f, KeyCode.D);
        Assert.Equal(-10, c.transform.eulerAngles.z, 3);
        Assert.Contains("left", Seen(c));
        Engine.Frame(0.1f);
        Assert.Equal(":", Seen(c));
    }

    [Fact]
    public void CrashReloadsTheLevelHalfASecondLaterAndFriendlyDoesNothing()
    {
        var c = Begin(3);
        Hit("Friendly");
        Assert.Equal(":", Seen(c));
        Engine.Frame(0.1f, KeyCode.Space);
        Hit("Rock");
        Hit("Finish");
        Assert.StartsWith("fail:", Seen(c));
        Assert.DoesNotContain("success", Seen(c));
        Assert.False(c.GetComponent<Motion>().enabled);
        Engine.Frame(0.4f);
        Assert.Same(c, Level.craft);
        Engine.Frame(0.1f);
        Assert.NotSame(c, Level.craft);
        Assert.Equal(3, Active());
    }

    [Fact]
    public void FinishLoadsTheNextLevelOnceWrappingFrom6To0()
    {
        var c = Begin(6);
        Hit("Finish");
        Assert.Equal("success:successParticle", Seen(c));
        Engine.Frame(0.1f);
        Hit("Finish");
        Engine.Frame(0.4f);
        Engine.Frame(0.5f);
        Assert.Equal(0, Active());
    }

    [Fact]
    public void CSwitchesCrashesOffAndBackOnWhileFinishStillCounts()
    {
        var c = Begin(0);
        Engine.Frame(0.1f, KeyCode.C);
        Hit("Rock");
        Assert.Equal(":", Seen(c));
        Hit("Finish");
        Assert.Equal("success:successParticle", Seen(c));
        c = Begin(0);
        Engine.Frame(0.1f, KeyCode.C);
        // Holding C over two frames counts as one press, since a key is down only on a frame it
        // was not held the frame before; the release at the next frame lets the following C switch
        // crashes back on.
        Engine.Frame(0.1f, KeyCode.C);
        Engine.Frame(0.1f);
        Engine.Frame(0.1f, KeyCode.C);
        Hit("Rock");
        Assert.Equal("fail:failParticle", Seen(c));
    }

    [Fact]
    public void LLoadsTheNextLevelWrappingAndRReloadsTheCurrent()
    {
        Begin(6);
        Engine.Frame(0.1f, KeyCode.L);
        Assert.Equal(0, Active());
        var c = Level.craft;
        Engine.Frame(0.1f, KeyCode.R);
        Assert.Equal(0, Active());
        Assert.NotSame(c, Level.craft);
    }

    [Fact]
    public void BlockStandsAtItsStartPlusEndPositionAtHalfASecond()
    {
        Begin(0);
        // LoadScene never resets the clock, so this frame is sized to end half a second past a
        // multiple of 2; at t = 7.3 it lasts 1.2 s and ends at 8.5.
        Engine.Frame(2.5f - Time.time % 2);
        Assert.Equal(2, Level.block.transform.position.y, 3);
    }

    [Fact]
    public void EscapeAsksTheGameToQuit()
    {
        Begin(0);
        Engine.Frame(0.1f, KeyCode.Escape);
        Assert.True(Application.quit);
    }
}
