/*
 * Checks the menu, name change and leaderboard screens through typed commands, comparing whole
 * screens and the leaderboard file.
 */
using System;
using System.IO;
using Xunit;

public class MenuTests : ProgramTest
{
    [Fact]
    public void StartShowsPlayerNameAndMakesLeaderBoard()
    {
        Program.Start();
        Assert.Equal("[MenuScene]\nPlayerName: Default Name", Program.Screen());
        Assert.Equal(new[] { "0:Default Name" }, LeaderBoard);
    }

    [Fact]
    public void ChangeNameAddsNewNameWhileOtherButtonsDoNothing()
    {
        Program.Start();
        var open = Play("click ChangeNameButton");
        Assert.Equal("[MenuScene]\nPlayerName: Default Name\nPlayerInputField(Clone): ", open);
        // While the name field is open, these buttons leave the screen as it was.
        Assert.Equal(open, Play("click StartGameButton", "click LeaderBoardButton"));
        Assert.Equal("[MenuScene]\nPlayerName: Alice", Play("type Alice"));
        // A new name is added with score 0 after the existing lines.
        Assert.Equal(new[] { "0:Default Name", "0:Alice" }, LeaderBoard);
    }

    [Fact]
    public void ChangeNameToStoredNameGivesItsHighScoreBack()
    {
        File.WriteAllLines("LeaderBoard.txt", new[] { "70:Bob", "0:Default Name" });
        Program.Start();
        Assert.Equal("[MenuScene]\nPlayerName: Bob", Play("click ChangeNameButton", "type Bob"));
        Assert.Equal(70, Global.highScore);
        Assert.Equal(new[] { "70:Bob", "0:Default Name" }, LeaderBoard);
    }

    [Fact]
    public void LeaderBoardShowsFileAndReturnsToMenu()
    {
        Program.Start();
        // Each file line is shown followed by a line break, hence the trailing one.
        Assert.Equal("[LeaderBoard]\nDisplayLeaderboard: 0:Default Name\n", Play("click LeaderBoardButton"));
        Assert.Equal("[MenuScene]\nPlayerName: Default Name", Play("click ReturnButton"));
    }

    [Fact]
    public void LeaderBoardReportsUnreadableFile()
    {
        Program.Start();
        // Deleted after Start made it, so the leaderboard scene finds no file.
        File.Delete("LeaderBoard.txt");
        Assert.StartsWith("Bad file reading in Leaderboard: ", Printed(() => Play("click LeaderBoardButton")));
    }

    [Fact]
    public void LeaveGameEndsTheProgram()
    {
        Console.SetIn(new StringReader("click LeaveGameButton\nclick LeaderBoardButton\n"));
        // The quit stops the loop before the second line is read.
        Assert.DoesNotContain("[LeaderBoard]", Printed(Program.Main));
    }
}
