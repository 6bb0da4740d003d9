/*
 * Plays the game through typed commands from a fresh start in each test and checks where the
 * player ends up, the score lines, the leaderboard file and the challenge card. Every count rests
 * on 60 frames a second, so a 'run 0.05' is 3 frames.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : ProgramTest
{
    private static Vector3 Player => GameObject.Find("Player").transform.localPosition;

    /// <summary>
    /// Restarts, opens the game and runs one second before the given commands, so each height is
    /// measured from the same landed start.
    /// </summary>
    private static float HeightAfter(params string[] commands)
    {
        Program.Start();
        Play("click StartGameButton", "run 1");
        Play(commands);
        return Player.y;
    }

    // The current and the upcoming challenges on the card
    private static string[] ChallengeCard() => GameObject.Find("DisplayChallenge").GetComponent<Text>().text
        .Replace("CURRENT CHALLENGES:", "").Split("\n\nUPCOMING CHALLENGES:");

    [Fact]
    public void RunMovesPlayerOnPlatformsAndKeepsHighScore()
    {
        Program.Start();
        Assert.StartsWith("[GameScene]", Play("click StartGameButton", "run 1"));
        var landed = Player;
        Assert.Equal(-0.5f, landed.y);
        Assert.True(landed.z > 4f);
        Play("run 0.2 W");
        Assert.True(Player.y > landed.y);
        Play("run 0.5 D");
        var right = Player.x;
        Assert.True(right > 0f);
        var screen = Play("run 2 A");
        Assert.True(Player.x < right);
        var score = Convert.ToInt32(Player.z);
        Assert.Contains($"SCORE: {score}\nHIGH SCORE: {score}", screen);
        // One line only: the run's score replaced the starting '0:Default Name' entry.
        Assert.Equal(new[] { score + ":Default Name" }, LeaderBoard);
        Assert.StartsWith("[MenuScene]", Play("run 60"));
    }

    [Fact]
    public void NewHighScoreReplacesOldLineBeforeFirstLowerScore()
    {
        File.WriteAllLines("LeaderBoard.txt", new[] { "100:Bob", "40:Alice", "10:Carol", "0:Default Name" });
        Program.Start();
        Global.changeName("Carol");
        Global.updateHighscore(60);
        // Carol's old 10 line is dropped and 60 goes in ahead of 40, the first lower score, while
        // Bob's 100 stays first.
        Assert.Equal(new[] { "100:Bob", "60:Carol", "40:Alice", "0:Default Name" }, LeaderBoard);
    }

    [Fact]
    public void SecondLaunchKeepsStoredHighScore()
    {
        File.WriteAllLines("LeaderBoard.txt", new[] { "50:Default Name" });
        Program.Start();
        Assert.Contains("HIGH SCORE: 50", Play("click StartGameButton", "run 1"));
        Assert.Equal(new[] { "50:Default Name" }, LeaderBoard);
    }

    [Fact]
    public void JumpsUpToThreeTimesBeforeLanding()
    {
        // Each step is 3 frames, and each jump presses W anew, so every jump gets one GetKeyDown.
        const string jump = "run 0.05 W", wait = "run 0.05";
        var three = HeightAfter(jump, jump, jump, wait);
        Assert.True(HeightAfter(jump, jump, wait, wait) < three);
        // A fourth jump before landing changes nothing: the height equals that with a wait in its
        // place.
        Assert.Equal(three, HeightAfter(jump, jump, jump, jump));
    }

    [Fact]
    public void DownFallsFaster()
    {
        Assert.True(HeightAfter("run 0.3 W", "run 0.3 S") < HeightAfter("run 0.3 W", "run 0.3"));
    }

    [Fact]
    public void FallingOrTouchingDeathCubeReturnsToMenu()
    {
        Program.Start();
        // With left held for 240 frames, the player falls, which loads the menu.
        Assert.StartsWith("[MenuScene]", Play("click StartGameButton", "run 4 A"));
        Play("click StartGameButton", "run 1");
        // A clone of the death cube template joins the scene; set 3 ahead of the player at
        // standing height, it must be reached within the next second of running.
        var deathCube = UnityEngine.Object.Instantiate(GameObject.Find("Player").GetComponent<PlayerManager>().deathBall);
        deathCube.localPosition = new Vector3(0f, -0.5f, Player.z + 3f);
        Assert.StartsWith("[MenuScene]", Play("run 1"));
    }

    [Fact]
    public void ChallengeCardMovesUpcomingToCurrentEvery14Seconds()
    {
        UnityEngine.Random.InitState(2); // draws no death cubes before 28 s
        Program.Start();
        Play("click StartGameButton");
        // Added after the click's frame loaded the game scene, so no load removes it; its top at
        // -1.5 lets the player stand at -0.5.
        var floor = new GameObject("Floor").AddComponent<Collider>().transform; // holds the player up
        floor.localPosition = new Vector3(0f, -2f, 0f);
        floor.localScale = new Vector3(1000f, 1f, 100000f);
        Assert.Equal(new[] { "", "" }, ChallengeCard());
        // This is 846 frames, just past the 840 of 14 s; another 14 s makes 1686, past 1680.
        Play("run 14.1");
        var first = ChallengeCard();
        Assert.Equal("", first[0]);
        Assert.NotEqual("", first[1]);
        Assert.StartsWith("[GameScene]", Play("run 14"));
        Assert.Equal(first[1], ChallengeCard()[0]);
    }
}
