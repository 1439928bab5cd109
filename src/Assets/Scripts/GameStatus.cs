/*
 * Static, process-wide state shared by all scripts, which read and write it directly with no
 * instance. It also queues scrolling text bullets that MainCamera draws and removes, and it gates
 * the move from loading to the title screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStatus
{

	//define
    public static SceneState currentSceneState = SceneState.loading;
    public static SceneState previousSceneState = SceneState.title;
	public static int currentNLevel = 1;
	public static languageType currentLanguageType = languageType.chinese;
	
	//load
    public static bool hasLoadLanguage = false;
    public static bool hasLoadMapData = false;
    public static bool hasLoadGameSlot = false;
    public static bool hasLoadUnitDisplay = false;
    public static bool hasInitData = false;
	public static bool hasCheckLoad= false;
	
	//mechine
	public static bool justPushAButton = false;
	
	//caculation
	public static bool isShowingFps = false;
	public const float AIThinkTime = 2f;
	
	//float
	public static float waitForNPCMoveCD = 0;
	
	//bool
    public static bool readyToStartStage = false;
	public static bool readyToReturnTitle = false;
	public static int readyToStartStageType = 0;
	public static GameType currentGameType = GameType.none;
	
	//int
	public static int theChangeLabelInMainUI = 0;
	public const int chessThemeCount = 1;
	public const int helpPageCount = 2;
	public static int pageOfHelp = 1;
	
	//string
	public static string debugStr = "";
	
	public static int debugInt = 1;
	public static float debugCD = 1f;
	
	
	public static BoardStatus currentBoardStatus = new BoardStatus();
	
	public static List<TextBullet> textBulletList = new List<TextBullet>();
	public static int currentTextBulletUid = 1;
	public static int textBulletSize = 24;
	/// <summary>
	/// x starts off the right edge and grows with the queue size. With a 540 width and 25 bullets,
	/// x is 540 + 40*25 + 1*800 = 2340. y uses the last bullet's uid mod 20, giving 20 rows 36 px
	/// apart. An empty queue resets the uid to 1 and uses row 0. Width is the string length times
	/// textBulletSize.
	/// </summary>
	public static Rect getBulletTextRect(int strlength)
    {
        if (textBulletList.Count == 0)
        {
            currentTextBulletUid = 1;
            return new Rect(Screen.width + 40 * textBulletList.Count + Mathf.FloorToInt(textBulletList.Count / 20) * 800, 0, strlength * textBulletSize, textBulletSize);
        }
        else 
        {
            return new Rect(Screen.width + 40 * textBulletList.Count + Mathf.FloorToInt(textBulletList.Count / 20) * 800, 36 * (textBulletList[textBulletList.Count - 1].uid % 20), strlength * textBulletSize, textBulletSize);
        }
    }

    public static void printErrorInfoBullet(string str1)
    {
        GameSound.Play(2);
        textBulletList.Add(new TextBullet(str1,
            getBulletTextRect(str1.Length),
            Color.black,
            80));
    }

    public static void InitGameDatas()
    {
        hasInitData = true;
    }
    
    public static void CheckGameInitComplete()
    {
        // hasCheckLoad makes the switch to the title happen only once. The switch waits only for
        // the game slot, unit display and init flags.
        if (!hasCheckLoad && hasLoadGameSlot && hasLoadUnitDisplay && hasInitData)
        {
            currentSceneState = SceneState.title;
            hasCheckLoad = true;
        }
        
    }

    public static void StartGame()
    {
		
    }

    public static void EndGame()
    {
        try
        {
            //nothing for now
        }
        catch
        {
            Debug.Log("end round error in update iq");
        }

        // A separate try block lets the save still run if the first step fails, and a save error
        // is logged instead of thrown.
        try
        {
            GameSlot.SaveGame();
        }
        catch
        {
            Debug.Log("end round error in save");
        }
    }
	
	public static void GotoGameOver()
	{
		currentSceneState = SceneState.gameover;
	}
	
}
