/*
 * Immediate-mode GUI overlay. Update measures frames per second. OnGUI draws the text bullets
 * queued in GameStatus and an optional FPS label, plus the board's exp numbers and both sides'
 * attack counts during play. Styles are set once in Start, and the bullet style reuses
 * textBulletSize so the drawn width matches the removal test.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {
	GUIStyle fontBullet = new GUIStyle();
    GUIStyle fontstyleSystem = new GUIStyle();
	GUIStyle fontstyleExp = new GUIStyle();
	GUIStyle fontstyleLightCheck = new GUIStyle();
    float CD;
    int fps;
    int previousFrames;
	
	// Use this for initialization
	void Start () {
        //GUI Style Setting
        fontstyleSystem.normal.background = null;
        fontstyleSystem.normal.textColor = new Color(0.3f, 0.1f, 0.1f, 0.8f);
        fontstyleSystem.fontSize = 23;
		
		fontBullet.normal.background = null;
        fontBullet.normal.textColor = new Color(0.25f, 0.25f, 0.25f);
        fontBullet.fontSize = GameStatus.textBulletSize;
		
		fontstyleExp.normal.background = null;
        fontstyleExp.normal.textColor = new Color(0.25f, 0.25f, 0.25f);
        fontstyleExp.fontSize = 24;
		
		fontstyleLightCheck.normal.background = null;
        fontstyleLightCheck.normal.textColor = new Color(0.9f, 0.7f, 0.7f, 1.0f);
        fontstyleLightCheck.fontSize = 24;
	}
	
	// Update is called once per frame
	void Update () {
        CD += Time.deltaTime;
        // Samples once per second. Subtracting 1 instead of zeroing keeps the leftover time, so
        // the samples do not drift.
        if (CD >= 1)
        {
            fps = Time.frameCount - previousFrames;
            previousFrames = Time.frameCount;
            CD = CD - 1;
        }
    }

    void OnGUI()
    {
		/*Text Bullet*/
		displayTextBullet();
		
		/*IQ System*/
        if (GameStatus.isShowingFps)
        {
            GUI.Label(new Rect(0, 0, 80, 20), "FPS=" + fps, fontstyleSystem);
        }
		/*Extra Infor*/
		if(GameStatus.currentSceneState == SceneState.playing )
		{
			displayChessExp();
			displayCrimeCheck();
		}
	}
	
	void displayChessExp()
	{
		for(int j=1;j<=8;j++)
		{
			for(int i=1;i<=8;i++)
			{
				if(GameStatus.currentBoardStatus.expMatrix[i-1,j-1]>0)
				{
					// Column i runs left to right from x 40. Row j is flipped, so j 8 sits at y
					// 224 and j 1 at y 672, with 64 px per cell.
					GUI.Label(new Rect(14+(i-1)*64+26,224+(8-j)*64,64,32),GameStatus.currentBoardStatus.expMatrix[i-1,j-1].ToString(),fontstyleExp);
				}
			}
		}
	}
	
	void displayCrimeCheck()
	{
		//罪行核查：双方的攻击次数与致命攻击次数，显示在各自角色的下方
		string[] partyName = {"平民", "歹徒"};
		for(int i=1;i<=2;i++)
		{
			GUI.Label(new Rect(86+(i-1)*200,170,168,24),partyName[i-1]+"攻击："+GameStatus.currentBoardStatus.attackCount[i-1],fontstyleLightCheck);
			GUI.Label(new Rect(86+(i-1)*200,196,168,24),"致命攻击："+GameStatus.currentBoardStatus.fatalAttackCount[i-1],fontstyleLightCheck);
		}
	}
	
	void displayTextBullet()
	{
		if(GameStatus.textBulletList.Count>0)
		{
			// Each channel cycles with its own phase offset, giving one flashing color shared by
			// every bullet.
			fontBullet.normal.textColor = new Color(0.2f+Mathf.Cos(Time.time*32+1.56f)*0.8f,0.2f+Mathf.Cos(Time.time*32+2.34f)*0.8f,0.2f+Mathf.Cos(Time.time*32)*0.8f,0.8f);
				
			// Walks backwards so RemoveAt never shifts an unvisited bullet into an index already
			// passed.
			for(int i=GameStatus.textBulletList.Count;i>=1;i--)
			{
				GUI.Label(GameStatus.textBulletList[i-1].position,GameStatus.textBulletList[i-1].text,fontBullet);
				GameStatus.textBulletList[i-1].position.x -= GameStatus.textBulletList[i-1].speed*Time.deltaTime;
				// A bullet is dropped once its right edge, at text length times textBulletSize,
				// reaches x 0.
				if( GameStatus.textBulletList[i-1].position.x + GameStatus.textBulletList[i-1].text.Length*GameStatus.textBulletSize <= 0)
				{
					GameStatus.textBulletList.RemoveAt(i-1);
				}
			}
		}		
	}
}
