/*
 * Runs a tic-tac-toe game drawn with Unity's immediate-mode GUI, where a human can play either
 * another human or a computer opponent at three difficulty levels. The board is nine ints (0
 * empty, -1 X, 1 O), so each of the eight lines can be summed to detect wins and near-wins. OnGUI
 * draws everything, takes clicks, places X or O pieces and then calls UpdateBoardState. Update
 * makes O's move through the Take* methods when one-player mode is on. Main allocates the arrays
 * and sets the layout constants, so it must run before OnGUI or Update.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class TicTacToeStep7 : MonoBehaviour
{
    //audio sources
    public AudioSource sndXWins;
    public AudioSource sndOWins;
    public AudioSource sndYouWin;
    public AudioSource sndYouLose;
    public AudioSource sndDraw;
    public AudioSource sndButtonPress;
    public AudioSource sndLetsPlay;
    public AudioSource sndReset;
    public GUISkin customGUISkin;
    public Texture2D backGround;
    public Texture2D[] boardButton;
    int boardButtonWidth;
    int boardButtonHeight;

    //Offset/spacing for button display
    int xOffset;
    int yOffset;
    int xSpacing;
    int ySpacing;

    //X and O score images
    public Texture2D[] xScoreLeftDigits;
    public Texture2D[] xScoreRightDigits;
    int xScoreOffsetX;
    int xScoreOffsetY;
    int oScoreOffsetX;
    int oScoreOffsetY;

    //Turn images
    public Texture2D[] xTurnImage;
    public Texture2D[] oTurnImage;

    //reset images
    public Texture2D[] resetImage;
    int resetImageX;
    int resetImageY;
    int resetImageIndex;

    //class variables
    int turn;
    int[] boardState;
    int[] scoreBoard;
    /// <summary>
    /// Index into the eight-line order used by scoreSums, pointing at the line that completed the
    /// last win.
    /// </summary>
    int winState;
    /// <summary>
    /// 0 while play goes on, otherwise the sign of the winning line's sum: -1 for X, 1 for O.
    /// </summary>
    int winner;
    bool tie;
    /// <summary>
    /// Sum of each of the eight lines, indexed in the same order as the winningCombinations lists.
    /// A line sums to 3 or -3 only when one side fills it.
    /// </summary>
    int[] scoreSums;


    //Slider values
    float fIsTwoPlayer;
    bool bIsTwoPlayer;
    float fDifficulty;


    public void OnGUI()
    {
        GUI.skin = customGUISkin;

        //Draw background image
        GUI.Label(new Rect(0, 0, 320, 480), new GUIContent(backGround));
        

        //Draw turn marker
        if (turn == -1)
        {
            // When X is to move, index 1 of X's turn image and index 0 of O's are shown. The other
            // branch swaps them.
            GUI.Label(new Rect(15, 3, xTurnImage[1].width, xTurnImage[1].height + 5), xTurnImage[1]);
            GUI.Label(new Rect(227, 3, oTurnImage[0].width, oTurnImage[0].height + 5), oTurnImage[0]);
        }
        else if (turn == 1)
        {
            GUI.Label(new Rect(15, 3, xTurnImage[0].width, xTurnImage[0].height + 5), xTurnImage[0]);
            GUI.Label(new Rect(227, 3, oTurnImage[1].width, oTurnImage[1].height + 5), oTurnImage[1]);
        }


        int leftDigit;
        int rightDigit;

        //score indications
        //x label
        leftDigit = scoreBoard[0] / 10;
        rightDigit = scoreBoard[0] % 10;

        if (leftDigit > 9) leftDigit = 9;

        GUI.Box(new Rect(xScoreOffsetX, xScoreOffsetY, xScoreLeftDigits[leftDigit].width, xScoreLeftDigits[leftDigit].height), xScoreLeftDigits[leftDigit]);
        GUI.Box(new Rect(xScoreOffsetX + xScoreRightDigits[rightDigit].width, xScoreOffsetY, xScoreRightDigits[rightDigit].width, xScoreRightDigits[rightDigit].height), xScoreRightDigits[rightDigit]);

        //o label
        leftDigit = scoreBoard[2] / 10;
        rightDigit = scoreBoard[2] % 10;

        if (leftDigit > 9) leftDigit = 9;

        // O's score uses the same digit textures as X, shifted 59 pixels right of oScoreOffsetX.
        GUI.Box(new Rect(oScoreOffsetX + 59, oScoreOffsetY, xScoreLeftDigits[leftDigit].width, xScoreLeftDigits[leftDigit].height), xScoreLeftDigits[leftDigit]);
        GUI.Box(new Rect(oScoreOffsetX + 59 + xScoreRightDigits[rightDigit].width, oScoreOffsetY, xScoreRightDigits[rightDigit].width, xScoreRightDigits[rightDigit].height), xScoreRightDigits[rightDigit]);


        // draw board buttons
        int i = 0;

        int x;
        int y;
        int buttonIndex;
        bool blinking;
        foreach (int piece in boardState)
        {
            // Cell i sits in column i%3 and row i/3. For i=5 that gives x = 14 + 2*(width+6) and y
            // = 83 + 1*(height+5).
            x = xOffset + (i % 3 * boardButtonWidth) + (i % 3 * xSpacing);
            y = yOffset + (i / 3 * boardButtonHeight) + (i / 3 * ySpacing);
            // buttonIndex picks the texture: piece+1 gives 0 for X, 1 for empty and 2 for O. While
            // blinking, index 1 shows an empty cell for the second half of each second.
            buttonIndex = 0;
            
            //Blink winning buttons
	        if (winner != 0 && IsWinningButtonIndex(i))
		        blinking = true;
	        else
		        blinking = false;
		    // or if there is a tie, blink all buttons
	        if ((blinking || tie) && ((Time.time - Mathf.Floor(Time.time)) > 0.5))
		        buttonIndex = 1;
	        else
		        buttonIndex = piece + 1;
		    
            if (GUI.Button(new Rect(x, y, boardButtonWidth, boardButtonHeight), boardButton[buttonIndex]))
            {

                //if there was a tie or a winner, reset
	            if (tie || winner != 0)
		            ResetBoard();
		        else
		        // if no tie or winner, take turn
			        if (piece == 0)
			        {
				        boardState[i] = turn;
				        turn *= -1;
			        }
		        
		        // update score and check to see if there is a tie or winner
		        UpdateBoardState();
		        // UpdateBoardState and the click sound also run on clicks that placed nothing.
		        sndButtonPress.Play();
            }

            i++;
        }
        

        //console
        fIsTwoPlayer = Mathf.Round(GUI.HorizontalSlider(new Rect(129, 400, 53, 19),fIsTwoPlayer, 0, 1));
        fDifficulty = Mathf.Round(GUI.HorizontalSlider(new Rect(129, 436, 53, 19),fDifficulty, 0, 2));
        
        // Reset Button
        if (GUI.Button(new Rect(resetImageX, resetImageY, resetImage[0].width + 5, resetImage[0].height + 5), resetImage[resetImageIndex]))
        {
	        // resetImageIndex is 1 only while the board is empty, as UpdateBoardState sets it. So
	        // pressing reset on an empty board also clears all three scores. Pressing it mid-game
	        // only clears the board.
	        if (resetImageIndex == 1)
	        {
		        scoreBoard[0] = scoreBoard[1] = scoreBoard[2] = 0; //reset scoreboard
		        sndReset.Play();
	        }
	        else
		        sndLetsPlay.Play();
	        ResetBoard();
	        resetImageIndex = 1;
	        
        }
    }

    public void Update()
    {
        // The slider value is kept as a float; the 0.5 threshold turns it into the mode flag.
        bIsTwoPlayer = fIsTwoPlayer > .5f;

        // if it's the computer's turn
        if ((winner == 0) && (!bIsTwoPlayer) && (turn == 1))
        {


            // easy - just take random spots
            if (fDifficulty < .5f)
	            TakeRandom();
	
            // medium - play randomly, but block and win when it's obvious
            else if (fDifficulty >= .5f && fDifficulty <= 1.5f)
            {
	            if (!TakeWin() && !TakeBlock())
		            TakeRandom();
            }
	
            // hard - try to win, block, or take the center, the corners, or a random space
            else
            {
	            if (!TakeWin() && !TakeBlock() && !TakeCenter() && !TakeCorner())
		            TakeRandom();
            }
            
            UpdateBoardState();
	        
        }
    }



    //adds values of the three boardstate values for computer's tracking and AI
    public int SumScore(int index1, int index2, int index3)
    {
        // With cells of -1, 0 or 1, a sum of 2 means two O pieces and one empty cell. A sum of -2
        // means the same for X.
        return boardState[index1] + boardState[index2] + boardState[index3];
    }

    /// <summary>
    /// turn is left as is, so the side that was next when the game ended moves first in the new
    /// one.
    /// </summary>
    public void ResetBoard()
    {
        int i = 0;
	foreach(int value in boardState)
	{
		boardState[i] = 0;
		i++;
	}
	i = 0;
	foreach (int value in scoreSums)
	{
		scoreSums[i] = 0;
		i++;
	}
	winner = 0;
	tie = false;
    }
    
    public bool IsWinningButtonIndex(int index)
    {
	// The line list is rebuilt on every call. Its order must match the scoreSums indices that
	// winState refers to.
	if (winner == 0)
		return false;
		
	ArrayList winningCombinations = new ArrayList();
	winningCombinations.Add(new ArrayList(new int[] {0, 1, 2}));
	winningCombinations.Add(new ArrayList(new int[] {3, 4, 5}));
	winningCombinations.Add(new ArrayList(new int[] {6, 7, 8}));
	winningCombinations.Add(new ArrayList(new int[] {0, 3, 6}));
	winningCombinations.Add(new ArrayList(new int[] {1, 4, 7}));
	winningCombinations.Add(new ArrayList(new int[] {2, 5, 8}));
	winningCombinations.Add(new ArrayList(new int[] {0, 4, 8}));
	winningCombinations.Add(new ArrayList(new int[] {6, 4, 2}));

	foreach (int number in (ArrayList)winningCombinations[winState])
	{
		if (number == index)
			return true;
	}
	return false;
    }
	
    // Check for win or tie
    public void UpdateBoardState()
    {
	scoreSums[0] = SumScore(0,1,2);
	scoreSums[1] = SumScore(3,4,5);
	scoreSums[2] = SumScore(6,7,8);
	scoreSums[3] = SumScore(0,3,6);
	scoreSums[4] = SumScore(1,4,7);
	scoreSums[5] = SumScore(2,5,8);
	scoreSums[6] = SumScore(0,4,8);
	scoreSums[7] = SumScore(6,4,2);

	// Sums are refreshed before this early return, but a finished game returns here. This stops
	// the score and sounds from repeating when the method runs again on the same board.
	if (winner != 0 || tie)
		return;
	
	int i = 0;
	foreach (int turnScore in scoreSums)
	{
		if (Mathf.Abs(turnScore) == 3)
		{
			// Dividing by the absolute value keeps only the sign: 3 gives 1 (O) and -3 gives -1
			// (X). winner+1 then indexes scoreBoard as 0 X, 1 ties, 2 O.
			winner = turnScore / Mathf.Abs(turnScore);
            winState = i;
			//update score board
			scoreBoard[winner + 1]++;
			
			// In one-player mode X is the human, so an X win plays the "you win" sound.
			if (bIsTwoPlayer)
				if (winner == -1)
					sndXWins.Play();
				else
					sndOWins.Play();
			else
				if (winner == -1)
					sndYouWin.Play();
				else
					sndYouLose.Play();

			return;
		}
		i++;
	}
	// This is reached only with no full line. It is a tie only if no cell is empty, and
	// resetImageIndex ends at 1 only if every cell is empty.
	tie = true;
	resetImageIndex = 1;
	foreach (int pieceValue in boardState)
	{
		if (pieceValue == 0)
			tie = false;
		if (pieceValue != 0)
			resetImageIndex = 0;
	}
	if (tie)
	{
		scoreBoard[1]++;
		sndDraw.Play();
	}
    }

    public void TakeRandom()
    {
        int i = 0;
        int spotIndex = 0;
	
	    // Collects the indices of empty cells. For empties 1, 5 and 7 it holds [1,5,7], and
	    // Random.Range(0,3) picks one of three positions, the upper bound being exclusive.
	    UnityScript.Lang.Array emptySpotsArray = new UnityScript.Lang.Array();
	
    	foreach (int pieceValue in boardState)
	    {
		    if (pieceValue == 0)
		    {
			    emptySpotsArray[i] = spotIndex;
			    i++;
		    }
		    spotIndex++;
	    }
	    if (emptySpotsArray.length == 0) //there are no empty spaces on the board
		    return;

	    object spot = emptySpotsArray[Random.Range(0, emptySpotsArray.length)];
    	boardState[(int)spot] = turn;
	    turn *= -1;
	
    }
    public bool TakeCenter()
    {
        // The center cell, index 4, lies on four of the eight lines, so the hard level takes it
        // before the corners.
        if (boardState[4] == 0)
        {
		    boardState[4] = turn;
			turn *= -1;
			return true;
		}
		else
			return false;

    }

    public bool TakeCorner()
    {
        // Corners are tried in the fixed order 0, 2, 6, 8; the first empty one is taken.
        if (boardState[0] == 0)
        {
			boardState[0] = turn;
			turn *= -1;
			return true;
		}
		else if (boardState[2] == 0)
        {
			boardState[2] = turn;
			turn *= -1;
			return true;
		}
		else if (boardState[6] == 0)
        {
			boardState[6] = turn;
			turn *= -1;
			return true;
		}
		else if (boardState[8] == 0)
        {
			boardState[8] = turn;
			turn *= -1;
			return true;
		}
		else
			return false;
    }

    public bool TakeWin()
    {
    	bool taken = false;
    	int i = 0;
	    foreach (int scoreSum in scoreSums)
	    {
		    // Looks for the first line O can complete. This relies on turn being 1 (O) when
		    // called, as Update ensures.
		    if (scoreSum == 2) //two o's in the same line == a win for o
		    {
			    taken = true;
			    break;
		    }
		    i++;
	    }
	
	    if (!taken) return false;
    
	    ArrayList winningCombinations = new ArrayList();
	    winningCombinations.Add(new ArrayList(new int[] {0, 1, 2}));
	    winningCombinations.Add(new ArrayList(new int[] {3, 4, 5}));
	    winningCombinations.Add(new ArrayList(new int[] {6, 7, 8}));
	    winningCombinations.Add(new ArrayList(new int[] {0, 3, 6}));
	    winningCombinations.Add(new ArrayList(new int[] {1, 4, 7}));
	    winningCombinations.Add(new ArrayList(new int[] {2, 5, 8}));
	    winningCombinations.Add(new ArrayList(new int[] {0, 4, 8}));
	    winningCombinations.Add(new ArrayList(new int[] {6, 4, 2}));

	    // The loop fills every empty cell of the line. A line summing to 2 has exactly one empty
	    // cell, so only one piece is placed and turn flips once.
	    foreach (int spot in (ArrayList)winningCombinations[i])
	    {
		    if (boardState[spot] == 0)
		    {
  			    boardState[spot] = turn;
  			    turn *= -1;
		    }
        }
        return true;
    }

    public bool TakeBlock()
    {
    	bool taken = false;
    	int i = 0;
	    foreach (int scoreSum in scoreSums)
	    {
		    // Finds the first line where X needs one more piece and fills its single empty cell
		    // with O.
		    if (scoreSum == -2) //two x's in the same line == x is about to win
		    {
			    taken = true;
			    break;
		    }
		    i++;
	    }
	
	    if (!taken) return false;
    
	    ArrayList winningCombinations = new ArrayList();
	    winningCombinations.Add(new ArrayList(new int[] {0, 1, 2}));
	    winningCombinations.Add(new ArrayList(new int[] {3, 4, 5}));
	    winningCombinations.Add(new ArrayList(new int[] {6, 7, 8}));
	    winningCombinations.Add(new ArrayList(new int[] {0, 3, 6}));
	    winningCombinations.Add(new ArrayList(new int[] {1, 4, 7}));
	    winningCombinations.Add(new ArrayList(new int[] {2, 5, 8}));
	    winningCombinations.Add(new ArrayList(new int[] {0, 4, 8}));
	    winningCombinations.Add(new ArrayList(new int[] {6, 4, 2}));

	    foreach (int spot in (ArrayList)winningCombinations[i])
	    {
		    if (boardState[spot] == 0)
		    {
  			    boardState[spot] = turn;
  			    turn *= -1;
		    }
        }
        return true;
    }

    public void Main()
    {
        // The cell size comes from the first board texture, so all board textures are expected to
        // share it.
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

        // X moves first. The boardState, scoreBoard and scoreSums arrays exist only after this
        // method runs.
        turn = -1;
        boardState = new int[9];
        scoreBoard = new int[3];
        winState = 0;
        winner = 0;
        tie = false;
        scoreSums = new int[8];

        fIsTwoPlayer = 0;
        bIsTwoPlayer = false;
        // A difficulty of 1 starts the computer at the middle level.
        fDifficulty = 1;
    }
}
