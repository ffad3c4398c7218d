/*
 * Tests riding in the skate park on the stub physics, where F1's Rigidbody, Board, sits on ground
 * at y = 0 and meets obstacles through hit commands. They cover pushing, steering, jumps, spins,
 * grinds, crashes, speed pads, the round's flow, the countdown and the help tips.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ParkTests : Session
{
    [Fact]
    public void RidingPushesToTopSpeedSteersTurnsAndRespawns()
    {
        Ride();
        // Holding Start for three seconds should reach the top speed of about 20, allowed from
        // 19.8 to 20.2.
        Play("press Start", "wait 3", "release Start");
        Assert.InRange(Board.velocity.magnitude, 19.8f, 20.2f);

        VehicleParent vehicle = Find("F1").GetComponent<VehicleParent>();
        Play("key A down", "wait 0.1", "key A up");
        Assert.Equal(-1, vehicle.steerInput);
        Play("swipe Maf 100 0 0.1");
        Assert.True(vehicle.steerInput > 0);

        Play("call F1 Respawn");
        // Neither magnitude can be negative, so a sum of 0 proves both velocity and position are
        // zero after Respawn.
        Assert.Equal(0, Board.velocity.magnitude + Board.transform.position.magnitude);
        Play("swipe Nose 60 0 0.1", "wait 0.5");
        // A forward.z below -0.99 means the board faces almost straight along -z after the nose
        // swipe. The tail swipe then turns it partly back.
        Assert.True(Board.transform.forward.z < -0.99f);
        Play("swipe Tail -60 0 0.5");
        Assert.True(Board.transform.forward.z > -0.97f);
    }

    [Fact]
    public void SwipesJumpAndSpinInTheAirAndATouchStopsTheSpin()
    {
        Ride();
        Play("swipe Maf 0 200 0.25");
        Assert.True(Find("F1").GetComponent<StuntDetect>().isInAir);
        Play("swipe Tail -300 0 0.1");
        // 15 is above the stub Rigidbody's default angular velocity cap of 7. So this only holds
        // when the board's maxAngularVelocity has been raised to at least 15.
        Assert.Equal(15, Board.angularVelocity.magnitude, 3);
        Assert.True(Board.angularVelocity.y > 0);
        Play("press Start", "wait 0.1", "release Start");
        Assert.Equal(0, Board.angularVelocity.magnitude);
    }

    [Fact]
    public void JumpsNeedASwipeOver50AndAreClampedAndTailSwipesSpinByTheirSide()
    {
        Ride();
        // A swipe of 40 leaves the board on the ground. A swipe of 3000 is clamped to an upward
        // speed between 14 and 15. A tail swipe to the other side from the earlier -300 spins the
        // other way.
        Play("swipe Maf 0 40 0.1");
        Assert.Equal(0, Board.transform.position.y);
        Play("swipe Maf 0 3000 0.03");
        Assert.InRange(Board.velocity.y, 14, 15);
        Play("swipe Tail 100 0 0.03");
        Assert.True(Board.angularVelocity.y < 0);
    }

    [Fact]
    public void AMiddleSwipeInTheAirRollsAndNoSwipeDoesNothing()
    {
        int shoves = 0;
        SkateTest.TrickCalled count = () => shoves++;
        Ride();
        Play("swipe Maf 0 200 0.25");
        // The handler joins only after the jump, so the take-off swipe is not counted. It is
        // removed before the asserts because a static event keeps its handlers between tests
        // unless they are removed.
        SkateTest.OnPopShove += count;
        Play("wait 0.2");
        Assert.Equal(0, shoves);
        Play("swipe Maf 60 0 0.1");
        SkateTest.OnPopShove -= count;
        Assert.True(shoves > 0);
        Assert.True(Board.angularVelocity.z < 0);
    }

    [Fact]
    public void ObstaclesHintGrindCrashAndPush()
    {
        Ride();
        Play("wait 6");
        Assert.Equal("Swipe left or right at bottom or top of board to change direction", Text("Info"));

        // Hits reach the board through the stub's hit field only at the next physics step, hence
        // the 0.1 s wait after each. A Rail hit in the air starts a grind with sparks and full
        // grind volume.
        Play("swipe Maf 0 200 0.25", "hit Rail", "wait 0.1");
        Assert.True(SkateTest.isSliding && Find("Sparks").GetComponent<ParticleEmitter>().emit);
        Assert.Equal(1, Find("GrindSound").GetComponent<AudioSource>().volume);
        Assert.Contains("CrashSound plays", Play("hit Wall NoseTrigger", "wait 0.1"));

        Play("wait 2", "key W down", "wait 0.8", "hit Pipe", "wait 0.1", "key W up");
        Assert.True(Board.velocity.magnitude > 30);
    }

    [Fact]
    public void SlidingNeedsTheAirAndASliderAndTheCrashTheNose()
    {
        Ride();
        Play("hit Rail", "wait 0.1");
        Assert.False(SkateTest.isSliding);
        Play("swipe Maf 0 200 0.25", "hit Wall", "wait 0.1");
        Assert.False(SkateTest.isSliding);
        Assert.DoesNotContain("CrashSound", Play("hit Wall", "wait 0.1"));
    }

    float SpeedAfter(string push, string pad)
    {
        // Begin starts a fresh game for each sample, so earlier runs leave no speed behind. A Wall
        // hit is the control that adds nothing.
        Begin();
        Ride();
        Play("key W down", "wait " + push, "hit " + pad, "wait 0.1");
        return Board.velocity.magnitude;
    }

    [Fact]
    public void PadsPushOnlyBetweenSpeed10AndTopSpeed()
    {
        // After 1.5 s of pushing, Pad2 adds about 0.056 and Pad about 0.004. After 0.5 s or 4 s, a
        // pad should change nothing.
        float plain = SpeedAfter("1.5", "Wall");
        Assert.Equal(plain + 0.056f, SpeedAfter("1.5", "Pad2"), 3);
        Assert.Equal(plain + 0.004f, SpeedAfter("1.5", "Pad"), 3);
        Assert.Equal(SpeedAfter("0.5", "Wall"), SpeedAfter("0.5", "Pad2"));
        Assert.Equal(SpeedAfter("4", "Wall"), SpeedAfter("4", "Pad2"));
    }

    [Fact]
    public void ARoundStartsPausesEndsWithTheScoreAndLeaves()
    {
        Play("wait 0.1", "load SkatePark", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Play("call GameManager StartGame", "wait 0.2");
        Assert.NotNull(Find("Hud"));
        Assert.NotNull(Find("Help"));
        Play("call GameManager PauseGame");
        Assert.NotNull(Find("Pause"));
        Assert.Null(Find("Hud"));
        Play("call GameManager UnPauseGame");
        Assert.Null(Find("Pause"));
        Assert.NotNull(Find("Hud"));

        Play("swipe Maf 0 200 0.25", "swipe Tail -300 0 0.1", "wait 2", "call GameManager GameOver");
        // The score text shows the stunt score cast to int. Best equals it because Session cleared
        // any saved high score.
        int score = (int)Find("F1").GetComponent<StuntDetect>().score;
        Assert.True(score > 0);
        Assert.NotNull(Find("GameOver"));
        Assert.Equal("Score : " + score, Text("Score"));
        Assert.Equal("Best : " + score, Text("BestScore"));
        Play("call GameManager CollectCoinsAndAddCash");
        Assert.Equal(10, Find("GameManager").GetComponent<GameManager>().collectedMoney);

        Assert.Contains("Opening https://play.google.com/store/apps/details?id=", Play("call GameManager LoadStore"));
        Play("call GameManager ReloadGame", "wait 0.1");
        Assert.Null(Find("GameOver"));
        Assert.Equal(0, Time.timeScale);
        Play("call GameManager QuitMac");
        Assert.True(Application.hasQuit);
        Play("call GameManager QuitMenu", "wait 0.1");
        Assert.Equal("MenuChooseBike", Application.loadedLevelName);
    }

    [Fact]
    public void HelpOpensOnTheFirstStartOnlyAndUnpausingStartsTheRound()
    {
        // Unpausing before StartGame also starts the round. Help opens on the first start only,
        // and after that only through ToggleHelp.
        Play("wait 0.1", "load SkatePark", "wait 0.1", "call GameManager UnPauseGame", "wait 0.2");
        Assert.True(GameManager.hasGameStarted);
        Assert.NotNull(Find("Help"));
        Play("call GameManager ReloadGame", "wait 0.1", "call GameManager StartGame", "wait 0.2");
        Assert.Null(Find("Help"));
        Play("call GameManager ToggleHelp");
        Assert.NotNull(Find("Help"));
    }

    [Fact]
    public void TheBestScoreIsKeptAndCoinsPay30WhenUnlocked()
    {
        PlayerPrefs.SetInt(GameManager.prefHighScoreName, 500);
        Ride();
        Play("call GameManager GameOver");
        Assert.Equal("Score : 0", Text("Score"));
        Assert.Equal("Best : 500", Text("BestScore"));
        PlayerPrefs.SetInt("Unlock", 1);
        Play("call GameManager CollectCoinsAndAddCash");
        Assert.Equal(30, Find("GameManager").GetComponent<GameManager>().collectedMoney);
    }

    [Fact]
    public void TheCountdownRunsFrom60To0ThenEndsTheRound()
    {
        Ride();
        Assert.Equal("Time : 60", Text("Time"));
        // The timer reads 0 after 60.5 s, but the round ends only within the next second.
        Play("wait 60.5");
        Assert.Equal("Time : 0", Text("Time"));
        Assert.Null(Find("GameOver"));
        Play("wait 1");
        Assert.NotNull(Find("GameOver"));
    }

    [Fact]
    public void HelpTipsShowFiveSecondsEachWithAPauseWhileEnabled()
    {
        Ride();
        Text help = Find("Help").GetComponent<Text>();
        List<string> tips = Find("Help").GetComponent<RandomHelpText>().helpText;
        // After Ride: tip 0 first, tip 1 at 5 s, tip 2 at 16 s, tip 0 at 18 s, whereas plain 5 s
        // steps would show tip 0 from 15 s. While help is toggled off the tip stays put; once
        // toggled on, it moves 5 s later.
        Assert.Equal(tips[0], help.text);
        Play("wait 5");
        Assert.Equal(tips[1], help.text);
        Play("wait 11");
        Assert.Equal(tips[2], help.text);
        Play("wait 2");
        Assert.Equal(tips[0], help.text);
        Play("call GameManager ToggleHelp", "wait 6");
        Assert.Equal(tips[0], help.text);
        Play("call GameManager ToggleHelp", "wait 5.1");
        Assert.Equal(tips[1], help.text);
    }
}
