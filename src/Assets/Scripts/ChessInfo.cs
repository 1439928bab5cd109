/*
 * Holds a chess piece's side, alive flag and experience and level counters, and mirrors the
 * counters into two text labels. AddExp adds pending experience, and LevelUp moves that experience
 * into the level and shows one mark for each level. ResetChessInfo returns the piece to a fresh
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChessInfo : MonoBehaviour {
	int party = 1;//1 red , 2 black
	int color = 1;//1 red , 2 dark red , 3 black
	int exp;
	int level;
	bool isAlive = true;
	public GameObject textObjExp;
	public GameObject textObjLevel;
	Text expText;
	Text levelText;
	
	public int Party
	{
		get { return party; }
		set { party=value; }
	}
	public int Exp
	{
		get { return exp; }
	}
	public bool IsAlive
	{
		get { return isAlive; }
		set { isAlive=value; }
	}
	
	public void AddExp()
	{
		// Experience and level together are capped at 3. For example, at level 2 only one point
		// can be added, because 1+2 then reaches the cap.
		if ((exp+level)<3)
		{
			exp++;
			expText.text = exp.ToString();
		}
	}
	
	public void LevelUp()
	{
		if (exp>0)
		{
			level += exp;
			if (level == 3)
			{
				levelText.text = "米";
			}
			else if (level == 2)
			{
				levelText.text = "十";
			}
			else
			{
				levelText.text = "X";
			}
			exp = 0;
			expText.text = "";
		}
	}
	
	void Awake () {
		
		expText = textObjExp.GetComponent<Text>();
		levelText = textObjLevel.GetComponent<Text>();
		expText.text = "";
		levelText.text = "";
	}
	
	public void ResetChessInfo(int party1,int color1)
	{
		party = party1;
		color = color1;
		exp = 0;
		level = 0;
		expText.text = "";
		levelText.text = "";
		isAlive = true;
	
	}
	
}
