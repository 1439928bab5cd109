/*
 * Shows the turn marker, each side's attack markers and low-HP text over the board during local
 * games. The canvas is enabled only while playing or game over in LocalPVP or LocalPVE. The
 * widgets are refreshed only when the board sets readyToUpdataCOPvP, so one request gives one
 * refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class COPvP : MonoBehaviour {
	Canvas ca;

    public GameObject red_case_1;
    public GameObject red_case_2;
    public GameObject black_case_1;
    public GameObject black_case_2;
    public GameObject turnHint;
	RectTransform RT_red_case_1;
    RectTransform RT_red_case_2;
    RectTransform RT_black_case_1;
    RectTransform RT_black_case_2;
    RectTransform RTTurnHint;
	/// <summary>
	/// Both elements must be assigned in the Inspector before Start, which reads a Text from each.
	/// </summary>
	public GameObject[] debuff = new GameObject[2];
	Text[] DebuffText = new Text[2];
	// Use this for initialization
	void Start () {
	    ca = this.GetComponent<Canvas>();
        RT_red_case_1 = red_case_1.GetComponent<RectTransform>();
        RT_red_case_2 = red_case_2.GetComponent<RectTransform>();
        RT_black_case_1 = black_case_1.GetComponent<RectTransform>();
        RT_black_case_2 = black_case_2.GetComponent<RectTransform>();
        RTTurnHint = turnHint.GetComponent<RectTransform>();
		DebuffText[0] = debuff[0].GetComponent<Text>();
		DebuffText[1] = debuff[1].GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.currentSceneState == SceneState.playing || GameStatus.currentSceneState == SceneState.gameover)
        {
			if(GameStatus.currentGameType == GameType.LocalPVP || GameStatus.currentGameType == GameType.LocalPVE)
			{
				ca.enabled = true;
				CheckStateUpdate();
			}
			else
			{
				ca.enabled = false;
			}
        }
        else
        {
            ca.enabled = false;
        }
	}
	
    void CheckStateUpdate()
    {
		if(GameStatus.currentBoardStatus.readyToUpdataCOPvP)
        {
			// The flag is cleared before redrawing, so the refresh runs once per request and the
			// next change must set it again.
			GameStatus.currentBoardStatus.readyToUpdataCOPvP = false;
			
			if (GameStatus.currentBoardStatus.currentTurnPlayer == 1)
			{
				// Moves the hint under the side to move: x -130 for player 1 and 130 for the other
				// player.
				RTTurnHint.localPosition = new Vector3(-130,-290,0);
			}
			else
			{
				RTTurnHint.localPosition = new Vector3(130,-290,0);
			}

			if (GameStatus.currentBoardStatus.attackCount[0]>0)
			{
				RT_red_case_1.localPosition = new Vector3(-32,-333,0);
			}
			else
			{
				// An x of 3200 pushes the marker far off the canvas, which hides it without
				// disabling the object.
				RT_red_case_1.localPosition = new Vector3(3200,-333,0);
			}

			if (GameStatus.currentBoardStatus.fatalAttackCount[0]<=1)
			{
				RT_red_case_2.localPosition = new Vector3(-32,-372,0);
			}
			else
			{
				RT_red_case_2.localPosition = new Vector3(3200,-372,0);
			}

			if (GameStatus.currentBoardStatus.attackCount[1]>0)
			{
				RT_black_case_1.localPosition = new Vector3(240,-333,0);
			}
			else
			{
				RT_black_case_1.localPosition = new Vector3(3200,-333,0);
			}

			if (GameStatus.currentBoardStatus.fatalAttackCount[1]>0)
			{
				RT_black_case_2.localPosition = new Vector3(240,-372,0);
			}
			else
			{
				RT_black_case_2.localPosition = new Vector3(3200,-372,0);
			}

			// Player 1's HP maps to index 0 of HPCriticalPrepareStep and DebuffText. At 3 HP or
			// less, the text shows the final state when the step count is 0 or below, or otherwise
			// a countdown that includes the remaining steps.
			if (GameStatus.currentBoardStatus.GetHP(1)<=3)
			{
				if (GameStatus.currentBoardStatus.HPCriticalPrepareStep[0]<=0)
				{
					DebuffText[0].text = "重伤状态：每回合掉1点生命值";
				}
				else
				{
					DebuffText[0].text = "残血状态：" + GameStatus.currentBoardStatus.HPCriticalPrepareStep[0] + "回合后进入重伤状态";
				}
			}
			else
			{
				DebuffText[0].text = "";
			}
			if (GameStatus.currentBoardStatus.GetHP(2)<=3)
			{
				if (GameStatus.currentBoardStatus.HPCriticalPrepareStep[1]<=0)
				{
					DebuffText[1].text = "重伤状态：每回合掉1点生命值";
				}
				else
				{
					DebuffText[1].text = "残血状态：" + GameStatus.currentBoardStatus.HPCriticalPrepareStep[1] + "回合后进入重伤状态";
				}
			}
			else
			{
				DebuffText[1].text = "";
			}
        }
    }
}
