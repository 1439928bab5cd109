/*
 * Shows the game-over canvas only while the scene state is gameover, and then copies the two
 * ending lines and the total line from the current board status into the three text fields each
 * frame; in any other state the canvas is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class COGameOver : MonoBehaviour {
	Canvas ca;
	
	//must editor
	
    public GameObject[] endingObj = new GameObject[3];
    Text[] endingText = new Text[3];
	
	// Use this for initialization
	void Start () {
	    ca = this.GetComponent<Canvas>();
        for (int i=1;i<=3;i++)
        {
            // Each of the three endingObj slots must be filled in the editor with an object that
            // has a Text component.
            endingText[i-1] = endingObj[i-1].GetComponent<Text>();
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (GameStatus.currentSceneState == SceneState.gameover)
        {
            ca.enabled = true;
            endingText[0].text = GameStatus.currentBoardStatus.endingStr[0];
            endingText[1].text = GameStatus.currentBoardStatus.endingStr[1];
			endingText[2].text = GameStatus.currentBoardStatus.endingTotalStr;
        }
        else
        {
            ca.enabled = false;
        }
	}
}
