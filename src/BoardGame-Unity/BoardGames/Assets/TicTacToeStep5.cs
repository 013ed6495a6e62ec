/*
 * Runs a 3x3 noughts-and-crosses game drawn with Unity's immediate-mode GUI, where one side can be
 * played by the computer at three levels. Each cell in boardState holds -1, 0 for empty, or 1.
 * OnGUI draws the board, scores and sliders, and places a human's piece on a click. Update makes
 * the computer's move when the game is not two-player and turn is 1. After every placement,
 * UpdateBoardState recomputes the eight line sums in scoreSums; these decide a win or tie and also
 * drive TakeWin and TakeBlock. Main must run first, since it allocates every array the other
 * methods index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[System.Serializable]
public class TicTacToeStep5 : MonoBehaviour
{
    public GUISkin customGUISkin;
    public Texture2D backGround;
    /// <summary>
    /// Indexed by cell value + 1: [0] for -1, [1] for an empty cell, [2] for 1. The size of [0]
    /// sets the size of every cell.
    /// </summary>
    public Texture2D[] boardButton;
    private int boardButtonWidth;
    private int boardButtonHeight;
    private int xOffset;
    private int yOffset;
    private int xSpacing;
    private int ySpacing;
    /// <summary>
    /// Indexed by digit 0 to 9. Both scores draw from these two arrays, so each array needs ten
    /// entries.
    /// </summary>
    public Texture2D[] xScoreLeftDigits;
    public Texture2D[] xScoreRightDigits;
    private int xScoreOffsetX;
    private int xScoreOffsetY;
    private int oScoreOffsetX;
    private int oScoreOffsetY;
    public Texture2D[] xTurnImage;
    public Texture2D[] oTurnImage;
    public Texture2D[] resetImage;
    private int resetImageX;
    private int resetImageY;
    /// <summary>
    /// Picks the reset button texture. The value 1 also means a click clears the scores;
    /// UpdateBoardState sets it to 1 only while the board is empty.
    /// </summary>
    private int resetImageIndex;
    /// <summary>
    /// Side to move, -1 or 1. It starts at -1, and each placement multiplies it by -1.
    /// </summary>
    private int turn;
    /// <summary>
    /// Nine cells in row-major order (index = row * 3 + column).
    /// </summary>
    private int[] boardState;
    /// <summary>
    /// Indexed by winner + 1: [0] counts wins for -1, [1] counts ties, [2] counts wins for 1.
    /// </summary>
    private int[] scoreBoard;
    private int winner;
    private bool tie;
    /// <summary>
    /// Line sums: rows are [0] to [2], columns [3] to [5], diagonals [6] and [7]. A sum of ±3 is a
    /// full line, and ±2 is a line one move from full.
    /// </summary>
    private int[] scoreSums;
    private float fIsTwoPlayer;
    private bool bIsTwoPlayer;
    private float fDifficulty;
    public virtual void OnGUI()
    {
        GUI.skin = customGUISkin;
        GUI.Label(new Rect(0, 0, 320, 480), new GUIContent(backGround));
        // Turn -1 shows xTurnImage[1] with oTurnImage[0], and turn 1 shows the other pair.
        if (turn == -1)
        {
            GUI.Label(new Rect(15, 3, xTurnImage[1].width, xTurnImage[1].height + 5), xTurnImage[1]);
            GUI.Label(new Rect(227, 3, oTurnImage[0].width, oTurnImage[0].height + 5), oTurnImage[0]);
        }
        else
        {
            if (turn == 1)
            {
                GUI.Label(new Rect(15, 3, xTurnImage[0].width, xTurnImage[0].height + 5), xTurnImage[0]);
                GUI.Label(new Rect(227, 3, oTurnImage[1].width, oTurnImage[1].height + 5), oTurnImage[1]);
            }
        }
        int leftDigit;
        int rightDigit;
        // Splits the -1 side's wins into tens and ones. For example, 37 gives 3 and 7, while 125
        // gives tens 12, clamped to 9, and ones 5.
        leftDigit = scoreBoard[0] / 10;
        rightDigit = scoreBoard[0] % 10;
        if (leftDigit > 9)
        {
            leftDigit = 9;
        }
        GUI.Box(new Rect(xScoreOffsetX, xScoreOffsetY, xScoreLeftDigits[leftDigit].width, xScoreLeftDigits[leftDigit].height), xScoreLeftDigits[leftDigit]);
        GUI.Box(new Rect(xScoreOffsetX + xScoreRightDigits[rightDigit].width, xScoreOffsetY, xScoreRightDigits[rightDigit].width, xScoreRightDigits[rightDigit].height), xScoreRightDigits[rightDigit]);
        // The 1 side's wins use the same digit textures, drawn 59 pixels right of oScoreOffsetX.
        leftDigit = scoreBoard[2] / 10;
        rightDigit = scoreBoard[2] % 10;
        if (leftDigit > 9)
        {
            leftDigit = 9;
        }
        GUI.Box(new Rect(oScoreOffsetX + 59, oScoreOffsetY, xScoreLeftDigits[leftDigit].width, xScoreLeftDigits[leftDigit].height), xScoreLeftDigits[leftDigit]);
        GUI.Box(new Rect(oScoreOffsetX + 59 + xScoreRightDigits[rightDigit].width, oScoreOffsetY, xScoreRightDigits[rightDigit].width, xScoreRightDigits[rightDigit].height), xScoreRightDigits[rightDigit]);
        int i;
        i = 0;
        for (int cell = 0; cell < boardState.Length; cell++)
        {
            int currentValue = boardState[cell];
            int xPos;
            int yPos;
            // Column i % 3 and row i / 3 each step by cell size plus spacing. For example, i = 5
            // gives x = 14 + 2 * (width + 6) and y = 83 + height + 5.
            xPos = xOffset + i % 3 * boardButtonWidth + i % 3 * xSpacing;
            yPos = yOffset + i / 3 * boardButtonHeight + i / 3 * ySpacing;
            if (GUI.Button(new Rect(xPos, yPos, boardButtonWidth, boardButtonHeight), boardButton[currentValue + 1]))
            {
                // Once the round is decided, clicking any cell starts a new round instead of
                // placing a piece.
                if (tie || winner != 0)
                {
                    ResetBoard();
                }
                else
                {
                    // Clicks on occupied cells are ignored, and turn flips only when a piece is
                    // actually placed.
                    if (currentValue == 0)
                    {
                        boardState[cell] = turn;
                        turn *= -1;
                    }
                }
                // Recomputes the sums so that win or tie detection, and the computer's next
                // choice, see this click.
                UpdateBoardState();
            }
            ++i;
        }
        // Rounding snaps the sliders to whole numbers: 0 or 1 for two-player, and 0, 1 or 2 for
        // difficulty, which Update splits at 0.5 and 1.5.
        fIsTwoPlayer = Mathf.Round(GUI.HorizontalSlider(new Rect(129, 400, 53, 19), fIsTwoPlayer, 0, 1));
        fDifficulty = Mathf.Round(GUI.HorizontalSlider(new Rect(129, 436, 53, 19), fDifficulty, 0, 2));
        if (GUI.Button(new Rect(resetImageX, resetImageY, resetImage[0].width + 5, resetImage[0].height + 5), resetImage[resetImageIndex]))
        {
            // Index 1 means the board was already empty. So a first click clears the board, and a
            // second click in a row also zeroes all three scores.
            if (resetImageIndex == 1)
            {
                scoreBoard[0] = scoreBoard[1] = scoreBoard[2] = 0;
            }
            ResetBoard();
            resetImageIndex = 1;
        }
    }
    /// <summary>
    /// In one-player mode the computer moves for side 1. Difficulty 0 plays randomly. Difficulty 1
    /// completes its own line, else blocks, else plays randomly. Difficulty 2 also tries the centre
    /// and then a corner before playing randomly. Each &amp;&amp; chain stops at the first method
    /// that places a piece.
    /// </summary>
    public virtual void Update()
    {
        bIsTwoPlayer = fIsTwoPlayer > 0.5f;
        // Nothing moves after a win or tie until a click calls ResetBoard.
        if (winner != 0 || tie)
        {
            return;
        }
        if (bIsTwoPlayer == false)
        {
            if (turn == 1)
            {
                if (fDifficulty < 0.5f)
                {
                    TakeRandom();
                }
                else
                {
                    if ((fDifficulty >= 0.5f) && (fDifficulty <= 1.5f))
                    {
                        if (!TakeWin() && !TakeBlock())
                        {
                            TakeRandom();
                        }
                    }
                    else
                    {
                        if (!TakeWin() && !TakeBlock() && !TakeCenter() && !TakeCorner())
                        {
                            TakeRandom();
                        }
                    }
                }
                UpdateBoardState();
            }
        }
    }
    /// <summary>
    /// Three matching pieces give ±3; two pieces of one side plus an empty cell give ±2.
    /// </summary>
    public virtual int SumScore(int index1, int index2, int index3)
    {
        return boardState[index1] + boardState[index2] + boardState[index3];
    }
    /// <summary>
    /// Leaves turn and scoreBoard untouched, so the side to move carries over into the next round.
    /// </summary>
    public virtual void ResetBoard()
    {
        for (int cell = 0; cell < boardState.Length; cell++)
        {
            boardState[cell] = 0;
        }
        for (int sum = 0; sum < scoreSums.Length; sum++)
        {
            scoreSums[sum] = 0;
        }
        winner = 0;
        tie = false;
    }
    /// <summary>
    /// Scans for the first line at ±3. Then winner = sum / |sum| (for example, -3 / 3 = -1),
    /// scoreBoard[winner + 1] is incremented, and the method returns before the tie check.
    /// Otherwise tie stays true only if no cell is empty. Update returns early on a decided board
    /// and OnGUI resets first, so each result is counted once.
    /// </summary>
    public virtual void UpdateBoardState()
    {
        scoreSums[0] = SumScore(0, 1, 2);
        scoreSums[1] = SumScore(3, 4, 5);
        scoreSums[2] = SumScore(6, 7, 8);
        scoreSums[3] = SumScore(0, 3, 6);
        scoreSums[4] = SumScore(1, 4, 7);
        scoreSums[5] = SumScore(2, 5, 8);
        scoreSums[6] = SumScore(0, 4, 8);
        scoreSums[7] = SumScore(6, 4, 2);
        foreach (int currentValue in scoreSums)
        {
            if (Mathf.Abs(currentValue) == 3)
            {
                winner = currentValue / Mathf.Abs(currentValue);
                scoreBoard[winner + 1] = scoreBoard[winner + 1] + 1;
                return;
            }
        }
        tie = true;
        resetImageIndex = 1;
        foreach (int pieceValue in boardState)
        {
            if (pieceValue == 0)
            {
                tie = false;
            }
            if (pieceValue != 0)
            {
                resetImageIndex = 0;
            }
        }
        if (tie)
        {
            scoreBoard[1] = scoreBoard[1] + 1;
        }
    }
    /// <summary>
    /// Collects the indices of empty cells and places turn at a random one. Random.Range(int, int)
    /// excludes its upper bound, so with empty cells 2, 5 and 7 it picks list position 0, 1 or 2.
    /// On a full board it returns without placing anything.
    /// </summary>
    public virtual void TakeRandom()
    {
        UnityScript.Lang.Array possibleDestinations = new UnityScript.Lang.Array();
        int potentialTarget;
        int target;
        potentialTarget = 0;
        target = 0;
        foreach (int currentValue in boardState)
        {
            if (currentValue == 0)
            {
                possibleDestinations[target] = potentialTarget;
                ++target;
            }
            ++potentialTarget;
        }
        if (possibleDestinations.length == 0)
        {
            return;
        }
        int value;
        value = RuntimeServices.UnboxInt32(possibleDestinations[UnityEngine.Random.Range(0, possibleDestinations.length)]);
        boardState[value] = turn;
        turn *= -1;
    }
    public virtual bool TakeCenter()
    {
        if (boardState[4] == 0)
        {
            boardState[4] = turn;
            turn *= -1;
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Tries the corners in order 0, 2, 6, 8, and returns false only when all four are taken.
    /// </summary>
    public virtual bool TakeCorner()
    {
        if (boardState[0] == 0)
        {
            boardState[0] = turn;
            turn *= -1;
            return true;
        }
        else
        {
            if (boardState[2] == 0)
            {
                boardState[2] = turn;
                turn *= -1;
                return true;
            }
            else
            {
                if (boardState[6] == 0)
                {
                    boardState[6] = turn;
                    turn *= -1;
                    return true;
                }
                else
                {
                    if (boardState[8] == 0)
                    {
                        boardState[8] = turn;
                        turn *= -1;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// A line sum of 2 can only be two pieces of side 1 and one empty cell. The method fills the
    /// first such line with turn, so it relies on current scoreSums and on being called only when
    /// turn is 1.
    /// </summary>
    public virtual bool TakeWin()
    {
        int line;
        bool chosenLineWins;
        chosenLineWins = false;
        line = 0;
        foreach (int currentValue in scoreSums)
        {
            if (currentValue == 2)
            {
                chosenLineWins = true;
                break;
            }
            ++line;
        }
        if (!chosenLineWins)
        {
            return false;
        }
        var winChoices = new List<int[]>();
        winChoices.Add(new[] { 0, 1, 2 });
        winChoices.Add(new[] { 3, 4, 5 });
        winChoices.Add(new[] { 6, 7, 8 });
        winChoices.Add(new[] { 0, 3, 6 });
        winChoices.Add(new[] { 1, 4, 7 });
        winChoices.Add(new[] { 2, 5, 8 });
        winChoices.Add(new[] { 0, 4, 8 });
        winChoices.Add(new[] { 6, 4, 2 });
        // The list order matches scoreSums, so line indexes the same triple that produced the sum.
        foreach (int index in winChoices[line])
        {
            if (boardState[index] == 0)
            {
                boardState[index] = turn;
                turn *= -1;
            }
        }
        return true;
    }
    /// <summary>
    /// Mirrors TakeWin for a sum of -2: two -1 pieces and one empty cell. It fills that cell with
    /// turn so -1 cannot complete the line.
    /// </summary>
    public virtual bool TakeBlock()
    {
        bool chosenLineDanger;
        chosenLineDanger = false;
        int line;
        line = 0;
        foreach (int currentValue in scoreSums)
        {
            if (currentValue == -2)
            {
                chosenLineDanger = true;
                break;
            }
            ++line;
        }
        if (!chosenLineDanger)
        {
            return false;
        }
        var winChoices = new List<int[]>();
        winChoices.Add(new[] { 0, 1, 2 });
        winChoices.Add(new[] { 3, 4, 5 });
        winChoices.Add(new[] { 6, 7, 8 });
        winChoices.Add(new[] { 0, 3, 6 });
        winChoices.Add(new[] { 1, 4, 7 });
        winChoices.Add(new[] { 2, 5, 8 });
        winChoices.Add(new[] { 0, 4, 8 });
        winChoices.Add(new[] { 6, 4, 2 });
        foreach (int index in winChoices[line])
        {
            if (boardState[index] == 0)
            {
                boardState[index] = turn;
                turn *= -1;
            }
        }
        return true;
    }
    /// <summary>
    /// Sets layout offsets and initial state. The game starts in one-player mode at difficulty 1,
    /// with -1 to move.
    /// </summary>
    public virtual void Main()
    {
        boardButtonWidth = boardButton[0].width;
        boardButtonHeight = boardButton[0].height;
        xOffset = 14;
        yOffset = 83;
        xSpacing = 6;
        ySpacing = 5;
        xScoreOffsetX = 90;
        xScoreOffsetY = 12;
        oScoreOffsetX = 112;
        oScoreOffsetY = 12;
        resetImageX = 23;
        resetImageY = 387;
        resetImageIndex = 1;
        turn = -1;
        boardState = new int[9];
        for (int boardIndex = 0; boardIndex < boardState.Length; boardIndex++)
        {
            boardState[boardIndex] = 0;
        }
        scoreBoard = new int[3];
        for (int scoreBoardIndex = 0; scoreBoardIndex < scoreBoard.Length; scoreBoardIndex++)
        {
            scoreBoard[scoreBoardIndex] = 0;
        }
        winner = 0;
        tie = false;
        scoreSums = new int[8];
        for (int scoreSumIndex = 0; scoreSumIndex < scoreSums.Length; scoreSumIndex++)
        {
            scoreSums[scoreSumIndex] = 0;
        }
        fIsTwoPlayer = 0;
        bIsTwoPlayer = false;
        fDifficulty = 1;
    }
}
