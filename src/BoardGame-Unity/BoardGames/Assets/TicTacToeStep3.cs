using UnityEngine;

[System.Serializable]
public class TicTacToeStep3 : MonoBehaviour {

	public GUISkin customGUISkin;

	public Texture2D backGround;
	public Texture2D[] boardButton;
	
	private int boardButtonWidth;
	private int boardButtonHeight;
	private int xOffset;
	private int yOffset;
	private int xSpacing;
	private int ySpacing;
	
	public Texture2D[] xScoreLeftDigits;
	public Texture2D[] xScoreRightDigits;
	private int xScoreOffsetX;
	private int xScoreOffsetY;
	
	private int oScoreOffsetX;
	private int oScoreOffsetY;
	
	private int turn;
	
	private int[] boardState;
	/// <summary>
	/// Indexed by winner + 1: slot 0 counts wins for -1, slot 2 wins for 1, slot 1 ties.
	/// </summary>
	private int[] scoreBoard;

	private int winner;
	private bool tie;
	
	/// <summary>
	/// One sum per line: three rows, three columns, two diagonals.
	/// </summary>
	private int[] scoreSums;

	// Use this for initialization
	void Main () {
	
		boardButtonWidth = boardButton [0].width;
		boardButtonHeight = boardButton [0].height;
		xOffset = 14;
		yOffset = 83;
		xSpacing = 6;
		ySpacing = 5;
		
		xScoreOffsetX = 90;
		xScoreOffsetY = 12;
		
		oScoreOffsetX = 112;
		oScoreOffsetY = 12;
		
		turn = -1;
		
		boardState = new int[]{0, 0, 0, 0, 0, 0, 0, 0, 0};
		for (int boardIndex = 0; boardIndex < boardState.Length; boardIndex++) {
			boardState[boardIndex] = 0;
		}
		
		scoreBoard = new int[]{0, 0, 0};
		for (int scoreBoardIndex = 0; scoreBoardIndex < scoreBoard.Length; scoreBoardIndex++) { 
			scoreBoard[scoreBoardIndex] = 0;
		}
		
		winner = 0;
		tie = false;
		
		scoreSums = new int[]{0, 0, 0, 0, 0, 0, 0, 0};
		for (int scoreSumIndex = 0; scoreSumIndex < scoreSums.Length; scoreSumIndex++) {
			scoreSums[scoreSumIndex] = 0;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		
		GUI.skin = customGUISkin;
		GUI.Label (new Rect (0, 0, 320, 480), new GUIContent(backGround));
		
		int tens;
		int digits;
		
		//score board for X (first)
		tens = scoreBoard[0]/10;
		digits = scoreBoard[0]%10;
		
		// Digit textures are indexed 0 to 9, so a score of 105 gives tens 10, clamped to 9, and
		// shows as 95.
		if(tens > 9){    //ie. if the score is 100
			tens = 9;
		}
		
		GUI.Box (new Rect (xScoreOffsetX, xScoreOffsetY, (xScoreLeftDigits[tens]).width, (xScoreLeftDigits[tens]).height), xScoreLeftDigits[tens] );
		GUI.Box (new Rect (xScoreOffsetX + (xScoreRightDigits[digits]).width, xScoreOffsetY, (xScoreRightDigits[digits]).width, (xScoreRightDigits[digits]).height), xScoreRightDigits[digits] );
		
		//score board for O (second)
		tens = scoreBoard[2]/10;
		digits = scoreBoard[2]%10;
		
		if(tens > 9){    //ie. if the score is 100
			tens = 9;
		}
		
		// O's score is drawn 81 pixels to the right of X's.
		GUI.Box (new Rect (xScoreOffsetX + 81, xScoreOffsetY, (xScoreLeftDigits[tens]).width, (xScoreLeftDigits[tens]).height), xScoreLeftDigits[tens] );
		GUI.Box (new Rect (xScoreOffsetX + 81 + (xScoreRightDigits[digits]).width, xScoreOffsetY, (xScoreRightDigits[digits]).width, (xScoreRightDigits[digits]).height), xScoreRightDigits[digits] );

		
		int index = 0; 
		//To create buttons
		foreach (int pieceValue in boardState) {
			
			int xPos;
			int yPos;
			
			xPos = xOffset + ((index % 3) * boardButtonWidth) + ((index % 3) * xSpacing);
			yPos = yOffset + (index/3 * boardButtonHeight) + ((index / 3) * ySpacing);
			if(GUI.Button ( new Rect (xPos, yPos, boardButtonWidth, boardButtonHeight), new GUIContent (boardButton [boardState[index]+1]))) {
				
				// Any click after a finished game clears the board instead of placing a piece;
				// scores are kept.
				if(tie || (winner != 0)){ //if its tie, reset board
					ResetBoard();
				}
				else if((boardState[index] == 0) && (winner == 0)){ //if theres no winner yet
					
					boardState[index] = turn;
					turn *= -1;
					
				}
				
				// After a reset this sees an empty board, so winner stays 0 and tie stays false.
				UpdateBoardState();
			}
			
			index++;
			
		}
		
	}
	
	// Sum up the board values of one line
	public int SumScore(int index1, int index2, int index3){
		
		return (boardState[index1] + boardState[index2] + boardState[index3]);
		
	}
	
	/// <summary>
	/// Clears the board and result but not scoreBoard or turn, so the next game starts with whoever
	/// is due to move.
	/// </summary>
	public void ResetBoard(){
		
		for (int boardIndex = 0; boardIndex < boardState.Length; boardIndex++) {
			boardState[boardIndex] = 0;
		}
		
		for (int sumIndex = 0; sumIndex < scoreSums.Length; sumIndex++) {
			scoreSums[sumIndex] = 0;
		}
		winner = 0;
		tie = false;
	}
	
	public void UpdateBoardState(){
		
		//Sum up self[0,1,2], to regulate this down to 3 points
		scoreSums[0] = SumScore (0, 1, 2);
		scoreSums[1] = SumScore (3, 4, 5);
		scoreSums[2] = SumScore (6, 7, 8);
		
		scoreSums[3] = SumScore (0, 3, 6);
		scoreSums[4] = SumScore (1, 4, 7);
		scoreSums[5] = SumScore (2, 5, 8);
		
		scoreSums[6] = SumScore (0, 4, 8);
		scoreSums[7] = SumScore (6, 4, 2);
		
		
		//By summing up to 3 points, to determine who wins
		foreach (int sum in scoreSums) {
			// Only three equal non-empty cells reach 3 or -3; mixed or partly empty lines fall
			// between.
			if (Mathf.Abs (sum) == 3) {
				//sum will be 3 or -3
				//winner is determined by sum/Math.abs(sum), so it will perfectly give the score of 
				//either 1 or -1
				winner = (sum / (Mathf.Abs (sum)));
				scoreBoard [winner + 1] = scoreBoard [winner + 1] + 1;
				
				// Returning here keeps a full board with a winning line from also counting as a
				// tie.
				return;
			}
		}
		
		
		//if there are no zeroes and no winner, then its a Tie!
		tie = true;
		// Any empty cell means play goes on.
		foreach (int pieceValue in boardState) {
			if(pieceValue == 0){
				tie = false;
				return;
			}
			
		}
		scoreBoard[1] = scoreBoard[1] + 1;
		
	}
}
