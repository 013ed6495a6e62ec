/*
 * Draws a background and a 3x3 grid of texture buttons with Unity's immediate-mode GUI, and
 * clicking a cell writes the current turn into boardState before flipping turn between -1 and 1.
 * OnGUI relies on the sizes, offsets and board that Main sets.
 */
using UnityEngine;

[System.Serializable]
public class TicTacToeStep2 : MonoBehaviour {

	public GUISkin customGUISkin;

	public Texture2D backGround;
	public Texture2D[] boardButton;

	private int boardButtonWidth;
	private int boardButtonHeight;
	private int xOffset;
	private int yOffset;
	private int xSpacing;
	private int ySpacing;
	private int turn;

	/// <summary>
	/// Cells hold -1, 0 or 1, with 0 for empty.
	/// </summary>
	private int[] boardState;

	// Use this for initialization
	void Main () {
	
		boardButtonWidth = boardButton [0].width;
		boardButtonHeight = boardButton [0].height;
		xOffset = 14;
		yOffset = 83;
		xSpacing = 6;
		ySpacing = 5;
		turn = -1;
		
		boardState = new int[]{0, 0, 0, 0, 0, 0, 0, 0, 0};
		for (int boardIndex = 0; boardIndex < boardState.Length; boardIndex++) {
			boardState[boardIndex] = 0;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){

		GUI.skin = customGUISkin;
		GUI.Label (new Rect (0, 0, 320, 480), new GUIContent(backGround));
		
		int index = 0; 
		//To create buttons
		foreach (int pieceValue in boardState) {
			
			int xPos;
			int yPos;
			
			// Index 5 gives column 2 and row 1, so x = 14 + 2*width + 12 and y = 83 + height + 5.
			xPos = xOffset + ((index % 3) * boardButtonWidth) + ((index % 3) * xSpacing);
			yPos = yOffset + (index/3 * boardButtonHeight) + ((index / 3) * ySpacing);
			
			// pieceValue + 1 maps -1, 0 and 1 to textures 0, 1 and 2, so boardButton needs three
			// entries.
			if(GUI.Button(new Rect(xPos, yPos, boardButtonWidth, boardButtonHeight), boardButton[pieceValue+1])){
				boardState[index] = turn;
				turn *= -1;
			}
			
			index++;
			
		}

	}
}
