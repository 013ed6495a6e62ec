using UnityEngine;

[System.Serializable]
public class TicTacToeStep1 : MonoBehaviour {

	public Texture2D backGround;

	// Use this for initialization
	void Main () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){

		// Draws the background over a fixed 320x480 pixel area at the top-left.
		GUI.Label (new Rect (0, 0, 320, 480), new GUIContent(backGround));

	}
}
