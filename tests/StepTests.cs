using System;
using System.IO;
using System.Linq;
using Xunit;

// Each test starts a step as stubs/Player does, plays it with clicks and reads what the stand-in for Unity prints
public class StepTests
{
    // The cells' centres, then the mode slider (one or two players), the difficulty slider and the reset button
    static readonly string[] cell = { "62 131", "164 131", "266 131", "62 232", "164 232", "266 232", "62 333", "164 333", "266 333" };
    const string onePlayer = "129 409", twoPlayer = "182 409", easy = "129 445", hard = "182 445", reset = "70 429";

    // A full board with no line of three
    static readonly string[] tie = { cell[0], cell[1], cell[2], cell[4], cell[3], cell[5], cell[7], cell[6], cell[8] };

    /// <summary>
    /// Console.SetOut replaces the process-wide writer and is never restored, so each call keeps
    /// only the lines its own run prints; output from a Player's constructor goes to whichever
    /// writer was set before.
    /// </summary>
    static string[] Printed(Action run)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        run();
        // Output ending in a newline leaves a trailing empty entry, which the Contains and Board
        // checks ignore.
        return output.ToString().Split(Environment.NewLine);
    }

    // A frame for each click, then one without, in which the last click's result shows
    static string[] Play(Player player, params string[] clicks)
    {
        return Printed(() =>
        {
            foreach (string click in clicks.Append(""))
            {
                // Every frame here gets time 0; only At sets a different time.
                player.Frame(0, click);
            }
        });
    }

    // A frame without a click at the given time
    static string[] At(Player player, float time)
    {
        return Printed(() => player.Frame(time, ""));
    }

    // The board as the last frame drew it, X, O or . a cell
    static string Board(string[] lines)
    {
        // line[^2] is the digit just before the closing bracket of "boardButton[i]", and it
        // indexes "X.O": 0 gives X, 1 gives '.', 2 gives O, so "... boardButton[2]" reads as O;
        // cells come out in the order they were drawn.
        return string.Concat(lines.Where(line => line.Contains("boardButton")).TakeLast(9).Select(line => "X.O"[line[^2] - '0']));
    }

    [Fact]
    public void Step1_DrawsTheBackgroundFullScreen()
    {
        Assert.Contains("Label 0 0 320 480 backGround", Play(new Player("TicTacToeStep1")));
    }

    [Fact]
    public void Step2_ClicksPlaceXThenO()
    {
        Assert.Equal("X...O....", Board(Play(new Player("TicTacToeStep2"), cell[0], cell[4])));
    }

    [Fact]
    public void Step3_ScoresALineCountsATieAndClearsTheBoardOnTheClickAfterTheEnd()
    {
        Player player = new Player("TicTacToeStep3");
        // The second click on the same cell leaves it as X, so an occupied cell is not
        // overwritten.
        Assert.Equal("X........", Board(Play(player, cell[0], cell[0])));
        string[] lines = Play(player, cell[3], cell[1], cell[4], cell[2]);
        Assert.Equal("XXXOO....", Board(lines));
        Assert.Contains("Box 110 12 20 40 xScoreRightDigits[1]", lines);
        Assert.Equal(".........", Board(Play(player, cell[8])));
        lines = Play(player, tie); // O moves first after X's win
        Assert.Equal("OXOOXXXOO", Board(lines));
        Assert.Contains("Box 110 12 20 40 xScoreRightDigits[1]", lines);
        Assert.Contains("Box 191 12 20 40 xScoreRightDigits[0]", lines);
        Assert.Equal(".........", Board(Play(player, cell[0])));
    }

    [Fact]
    public void Step4_SwapsTheTurnMarksAndResetsTheBoardThenTheScores()
    {
        Player player = new Player("TicTacToeStep4");
        string[] lines = Play(player);
        Assert.Contains("Label 15 3 70 65 xTurnImage[1]", lines);
        Assert.Contains("Label 227 3 70 65 oTurnImage[0]", lines);
        lines = Play(player, cell[0], cell[3], cell[1], cell[4], cell[2]);
        Assert.Contains("Label 15 3 70 65 xTurnImage[0]", lines);
        Assert.Contains("Label 227 3 70 65 oTurnImage[1]", lines);
        // After the first reset the board is empty but the right score digit still isn't 0; only
        // the second reset shows it as 0.
        lines = Play(player, reset);
        Assert.Equal(".........", Board(lines));
        Assert.DoesNotContain("Box 110 12 20 40 xScoreRightDigits[0]", lines);
        Assert.Contains("Box 110 12 20 40 xScoreRightDigits[0]", Play(player, reset));
    }

    [Fact]
    public void Step5_OnMediumTheComputerTakesItsWinBeforeABlockAndElseBlocks()
    {
        // Two players place X at 0, 1, 8 and O at 3, 4; after switching to one player the
        // computer's O takes cell 5 and completes its row instead of blocking X at cell 2.
        Assert.Equal("XX.OOO..X", Board(Play(new Player("TicTacToeStep5"), twoPlayer, cell[0], cell[3], cell[1], cell[4], cell[8], onePlayer)));
        // Here O has no line to complete, so the computer's O goes to cell 2 to block X's top row.
        Assert.Equal("XXO.O....", Board(Play(new Player("TicTacToeStep5"), twoPlayer, cell[0], cell[4], cell[1], onePlayer)));
    }

    [Fact]
    public void Step5_OnHardTheComputerTakesTheCentreThenACorner()
    {
        Player player = new Player("TicTacToeStep5");
        Assert.Equal("X...O....", Board(Play(player, hard, cell[0])));
        Assert.Equal("X.O.O...X", Board(Play(player, cell[8])));
    }

    [Fact]
    public void Step5_OnEasyTheComputerTakesOneEmptyCellAndWithTwoPlayersNone()
    {
        string board = Board(Play(new Player("TicTacToeStep5"), easy, cell[0]));
        Assert.Equal('X', board[0]);
        Assert.Single(board, 'O');
        Assert.Equal("X........", Board(Play(new Player("TicTacToeStep5"), twoPlayer, cell[0], "")));
    }

    [Fact]
    public void Step6_BlinksTheWinningLineAndOnATieEveryCell()
    {
        Player player = new Player("TicTacToeStep6");
        Play(player, twoPlayer, cell[0], cell[3], cell[1], cell[4], cell[2]);
        // At 1.25 s the winning X cells are drawn and at 1.75 s they are blank, while O's cells
        // stay visible.
        Assert.Equal("XXXOO....", Board(At(player, 1.25f)));
        Assert.Equal("...OO....", Board(At(player, 1.75f)));
        Play(player, cell[8]);
        Play(player, tie);
        Assert.Equal("OXOOXXXOO", Board(At(player, 2.25f)));
        Assert.Equal(".........", Board(At(player, 2.75f)));
    }

    [Fact]
    public void Step7_PlaysTheSoundOfEachEvent()
    {
        Assert.Contains("Play sndReset", Play(new Player("TicTacToeStep7"), reset));
        string[] lines = Play(new Player("TicTacToeStep7"), cell[0], reset);
        Assert.Contains("Play sndButtonPress", lines);
        Assert.Contains("Play sndLetsPlay", lines);
        // X completes its top row after switching to one player, which plays the win sound rather
        // than the X-wins sound.
        Assert.Contains("Play sndYouWin", Play(new Player("TicTacToeStep7"), twoPlayer, cell[0], cell[3], cell[1], cell[4], onePlayer, cell[2]));
        Assert.Contains("Play sndYouLose", Play(new Player("TicTacToeStep7"), twoPlayer, cell[0], cell[3], cell[1], cell[4], cell[8], onePlayer));
        Assert.Contains("Play sndXWins", Play(new Player("TicTacToeStep7"), twoPlayer, cell[0], cell[3], cell[1], cell[4], cell[2]));
        Assert.Contains("Play sndOWins", Play(new Player("TicTacToeStep7"), twoPlayer, cell[0], cell[3], cell[1], cell[4], cell[8], cell[5]));
        Player player = new Player("TicTacToeStep7");
        Play(player, twoPlayer);
        Assert.Contains("Play sndDraw", Play(player, tie));
    }
}
