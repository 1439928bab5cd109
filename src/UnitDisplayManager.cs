/*
 * Draws the board game and steps its turn flow each frame from shared GameStatus state. Start
 * builds fixed pools of cell markers and pieces once. Objects are never destroyed: they are moved
 * onto a board cell to show them, or shifted left by 10 units (actors to x 99) to hide them.
 * Update runs a state machine: title waits for a start request, playing either runs one timed
 * AIThinking step or reads board clicks, and gameover waits for a return request. Each board
 * change runs CheckHPCritical, then UpdateChessDisplay, then CheckGameOver.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitDisplayManager : MonoBehaviour {
	
	public GameObject shineCellPrefab;
	/// <summary>
	/// Indexed as (currentChessThemeId - 1) * 4 + level - 1, so each theme uses four consecutive
	/// prefabs, one per piece level; chessBlackPrefab follows the same layout.
	/// </summary>
	public GameObject[] chessRedPrefab = new GameObject[4];
	public GameObject[] chessBlackPrefab = new GameObject[4];
	/// <summary>
	/// Seconds accumulated while in AIThinking state; reset to 0 each time an AIThinking step runs.
	/// </summary>
	private float AICD = 0f;
	
	/// <summary>
	/// Pools built once in Start: 64 cell markers indexed (y-1)*8 + x-1, and 64 pieces per colour
	/// in four blocks of 16, one block per level.
	/// </summary>
	private List<GameObject> shineCellList = new List<GameObject>();
	private List<GameObject> chessRedList = new List<GameObject>();
	private List<GameObject> chessBlackList = new List<GameObject>();
	
	public GameObject[] man = new GameObject[2];
	public GameObject[] HPBarBack = new GameObject[2];
	public GameObject[] HPBar = new GameObject[2];
	
	// Use this for initialization
	void Start () {
		//在场景初载时创建一批Unit显示对象
		InitShineCellInLoading();
		InitChessInLoading();

		GameStatus.hasLoadUnitDisplay = true;
	}
	
	/// <summary>
	/// Creates one marker per cell, 64 in all, parented to this object, then moves them all off the
	/// board.
	/// </summary>
	void InitShineCellInLoading(){
		//持续激活或分配显示
		for(int i = 1; i <= 8; i++){
			for(int j = 1; j <= 8; j++){
				shineCellList.Add(Instantiate(shineCellPrefab, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject);
				shineCellList[shineCellList.Count - 1].transform.parent = transform;
			}
		}
		HideShineCell();
	}
	/// <summary>
	/// For each level i in 1..4 it adds 16 red and 16 black pieces, so piece n of level i sits at
	/// list index (i-1)*16 + n-1, the layout UpdateChessDisplay relies on; the ii and j loops only
	/// set a starting position 10 units left of the board, which keeps the piece hidden.
	/// </summary>
	void InitChessInLoading(){
		for(int i = 1; i <= 4; i++){
			for(int ii = 1; ii <= 2; ii++){
				for(int j = 1; j <= 8; j++){
					chessRedList.Add(Instantiate(chessRedPrefab[(GameSlot.currentChessThemeId - 1) * 4 + i - 1], Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject);
					chessRedList[chessRedList.Count - 1].transform.parent = transform;
					chessRedList[chessRedList.Count - 1].transform.localPosition = new Vector3(-2.24f + (j - 1) * 0.64f - 10.0f, -2.24f + (ii - 1) * 0.64f, 0);
				}
			}
			for(int ii = 7; ii <= 8; ii++){
				for(int j = 1; j <= 8; j++){
					chessBlackList.Add(Instantiate(chessBlackPrefab[(GameSlot.currentChessThemeId - 1) * 4 + i - 1], Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject);
					chessBlackList[chessBlackList.Count - 1].transform.parent = transform;
					chessBlackList[chessBlackList.Count - 1].transform.localPosition = new Vector3(-2.24f + (j - 1) * 0.64f - 10.0f, -2.24f + (ii - 1) * 0.64f, 0);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.currentSceneState == SceneState.title){
			CheckGameStart();
		}else if(GameStatus.currentSceneState == SceneState.playing){
			//检查游戏是否结束
			if(GameStatus.currentBoardStatus.currentPlayingState == PlayingState.AIThinking){
				// Clicks are not read during this wait, and the timer restarts from 0 after each
				// step.
				AICD += Time.deltaTime;
				if(AICD > GameStatus.AIThinkTime){
					AICD = 0;
					GameStatus.currentBoardStatus.AIThinking();
					GameStatus.currentBoardStatus.CheckHPCritical();
					UpdateChessDisplay();
					GameStatus.currentBoardStatus.CheckGameOver();
				}
			}else{
				// Input is read for both sides in LocalPVP but only on player 1's turn in
				// LocalPVE; CheckGameEnd runs either way, so a return request is still honoured.
				if(GameStatus.currentGameType == GameType.LocalPVP || (GameStatus.currentGameType == GameType.LocalPVE && GameStatus.currentBoardStatus.currentTurnPlayer == 1)){
					CheckBoardTouch();
				}
				CheckGameEnd();
			}
		}else if(GameStatus.currentSceneState == SceneState.gameover){
			CheckGameEnd();
		}
		//检查角色显示
		UpdateActorDisplay();
	}
	
	void CheckGameStart(){
		// The request is cleared after use so the board is created only once; 1 starts LocalPVP
		// and 2 starts LocalPVE.
		if(GameStatus.readyToStartStageType > 0){
			CreateGame(GameStatus.readyToStartStageType);
			GameStatus.readyToStartStageType = 0;
		}
	}
	
	void CreateGame(int type = 1){
		if(type == 1){
			GameStatus.currentBoardStatus = new BoardStatus();
			UpdateChessDisplay();
			GameStatus.currentGameType = GameType.LocalPVP;
		}else if(type == 2){
			GameStatus.currentBoardStatus = new BoardStatus();
			UpdateChessDisplay();
			GameStatus.currentGameType = GameType.LocalPVE;
		}
		GameStatus.currentSceneState = SceneState.playing;
	}
	/// <summary>
	/// Hides the markers and clears the board before redrawing, so every piece ends up off-screen
	/// when the title returns.
	/// </summary>
	void CheckGameEnd(){
		if(GameStatus.readyToReturnTitle){
			HideShineCell();
			GameStatus.currentBoardStatus.ClearBoard();
			UpdateChessDisplay();
			GameStatus.readyToReturnTitle = false;
			GameStatus.currentSceneState = SceneState.title;
		}
	}
	/// <summary>
	/// Runs BoardStatus.GiveUpOneHand, then the same check, redraw and game-over order as a move.
	/// </summary>
	public void GiveUpOneHand(){
		GameStatus.currentBoardStatus.GiveUpOneHand();
		GameStatus.currentBoardStatus.CheckHPCritical();
		UpdateChessDisplay();
		GameStatus.currentBoardStatus.CheckGameOver();
	}
	/// <summary>
	/// Acts on mouse-button release, which also covers touch; the board spans screen pixels 14..526
	/// in x and 224..736 in y, 8 cells of 64 pixels each.
	/// </summary>
	void CheckBoardTouch(){
		//检查是否有2个手指在触摸屏（特殊于缩放）
		if(SystemInfo.operatingSystemFamily == OperatingSystemFamily.Other && Input.touchCount >= 2){
			return;
		}
		//检查是否有按下鼠标（触屏情况被包括在内）
		if(Input.GetMouseButtonUp(0)){
			//检查按下位置是否位于版面范围内
			if(Input.mousePosition.x > 14 && Input.mousePosition.x < 526 && Input.mousePosition.y > 224 && Input.mousePosition.y < 736){
				//检查按下的版面上的棋子,根据按下的位置对应版面上的位置
				for(int j = 1; j <= 8; j++){
					for(int k = 1; k <= 8; k++){
						// Cell k spans x from 14+(k-1)*64 to 14+k*64, so a release at x 100, y 300
						// hits k 2, j 2; the bounds are strict, so a release exactly on a grid
						// line matches no cell.
						if(Input.mousePosition.x > 14 + (k-1) * 64 && Input.mousePosition.x < 14 + k * 64 && Input.mousePosition.y > 224 + (j-1) * 64 && Input.mousePosition.y < 224 + j * 64){
							//根据目前选择状态，呈现选择或移动算法
							if(GameStatus.currentBoardStatus.currentPlayingState == PlayingState.none){
								//未选择棋子
								if(GameStatus.currentBoardStatus.partyMatrix[k-1, j-1] == GameStatus.currentBoardStatus.currentTurnPlayer){
									//可选择帮属为当前回合执方
									GameStatus.currentBoardStatus.currentPlayingState = PlayingState.choosed;
									// Coordinates are stored 1-based, while the matrices are
									// indexed with k-1 and j-1.
									GameStatus.currentBoardStatus.choosedX = k;
									GameStatus.currentBoardStatus.choosedY = j;
									//暂用Click的形式
									GameStatus.currentBoardStatus.CheckCanMoveHere();
								}
							}else if(GameStatus.currentBoardStatus.currentPlayingState == PlayingState.choosed){
								//已选择棋子
								if(GameStatus.currentBoardStatus.canMoveHere[k-1, j-1] == true){
									//设置目标位置并移动棋子
									GameStatus.currentBoardStatus.targetX = k;
									GameStatus.currentBoardStatus.targetY = j;
									//位移升级并表示已移动
									GameStatus.currentBoardStatus.MoveChess();
									//计算所有数值
									//如果生命值有变化
									GameStatus.currentBoardStatus.CheckHPCritical();
									//更新显示
									UpdateChessDisplay();
									//检查游戏是否已结束
									GameStatus.currentBoardStatus.CheckGameOver();
								}else{
									//其他情况下 取消选择初始化
									GameStatus.currentBoardStatus.currentPlayingState = PlayingState.none;
									// Any cell not marked in canMoveHere cancels the selection, so
									// picking another piece takes one more click.
									GameStatus.currentBoardStatus.ClearCanMoveMatrix();
								}
							}
							//更新阴影显示
							UpdateShineCell();
						}
						
					}
				}
			}	
		}
	}
	
	/// <summary>
	/// Rebuilds the markers from scratch: hides all, then shows the chosen cell and every cell
	/// marked in canMoveHere, each using its own pooled marker.
	/// </summary>
	void UpdateShineCell(){
		//每帧点亮或隐藏阴影显示
		HideShineCell();
		//优先判定可表示移动点
		if(GameStatus.currentBoardStatus.currentPlayingState == PlayingState.choosed){
			// Cell (x, y) maps to local position -2.24 + (x-1)*0.64, so x 1 gives -2.24 and x 8
			// gives 2.24, centring the 8x8 grid on this object.
			shineCellList[(GameStatus.currentBoardStatus.choosedY-1) * 8 + GameStatus.currentBoardStatus.choosedX - 1].transform.localPosition = new Vector3(-2.24f + (GameStatus.currentBoardStatus.choosedX - 1) * 0.64f, -2.24f + (GameStatus.currentBoardStatus.choosedY - 1) * 0.64f , 0);
		}
		for(int j = 1; j <= 8; j++){
			for(int k = 1; k <= 8; k++){
				if(GameStatus.currentBoardStatus.canMoveHere[k-1, j-1] == true){
					shineCellList[(j-1) * 8 + k - 1].transform.localPosition = new Vector3(-2.24f + (k - 1) * 0.64f, -2.24f + (j - 1) * 0.64f , 0);
				}
			}				
		}
	}
	//隐藏阴影图标
	void HideShineCell(){
		//隐藏或持有阴影图标
		for(int j = 1; j <= 8; j++){
			for(int k = 1; k <= 8; k++){
				// Hiding keeps each marker's row but shifts x by -10, well clear of the
				// 4.48-unit-wide board.
				shineCellList[(j-1) * 8 + k - 1].transform.localPosition = new Vector3(-2.24f + (k - 1) * 0.64f - 10.0f, -2.24f + (j - 1) * 0.64f , 0);
			}				
		}
	}
	
	
	//更新棋子图标
	void UpdateChessDisplay(){
		//先将所有棋子图标初始化到隐蔽的状态
		for(int i = 1; i <= 64; i++){
			// All 64 per colour are hidden first, so pieces that moved or left the board do not
			// linger.
			chessRedList[i - 1].transform.localPosition = new Vector3(-10f, 0, 0);
			chessBlackList[i - 1].transform.localPosition = new Vector3(-10f, 0, 0);
		}
		//从Board中读取棋子位置信息，依次更新图标位置
		for(int i = 1; i <= 2; i++){
			//默认有12个棋子 循环次数设为12
			for(int j = 1; j <= 12; j++){
				// Each player has 12 piece slots; a slot whose position is outside 1..8 is skipped
				// and its piece stays hidden. The object used is lvMatrix at that cell times 16
				// plus the slot index, for example level 1, slot 3 gives 18.
				int tempX = GameStatus.currentBoardStatus.posXList[i-1,j-1];	
				int tempY = GameStatus.currentBoardStatus.posYList[i-1,j-1];
				//有效范围值为1-8
				if(tempX>=1 && tempX<=8 && tempY>=1 && tempY<=8){
					//从相应的列表容器中选择图标并更新
					if(i == 1){
						//红色
						chessRedList[GameStatus.currentBoardStatus.lvMatrix[tempX-1, tempY-1] * 16 + j - 1].transform.localPosition = new Vector3(-2.24f + (tempX - 1) * 0.64f, -2.24f + (tempY - 1) * 0.64f , 0);
					}else{
						//黑色
						chessBlackList[GameStatus.currentBoardStatus.lvMatrix[tempX-1, tempY-1] * 16 + j - 1].transform.localPosition = new Vector3(-2.24f + (tempX - 1) * 0.64f, -2.24f + (tempY - 1) * 0.64f , 0);
					}
				}
			}
		}	
		
	}
	//更新角色显示
	void UpdateActorDisplay(){
		//暂时只支持2个玩家
		if(GameStatus.currentSceneState == SceneState.playing){
			//按默认方式放置
			man[0].transform.localPosition = new Vector3(-1f, 3.45f, 0);
			man[1].transform.localPosition = new Vector3(1f, 3.45f, 0);
			man[0].transform.localRotation = Quaternion.Euler(0, 0, 0);
			man[1].transform.localRotation = Quaternion.Euler(0, 0, 0);
			//显示生命条
			HPBarBack[0].transform.localPosition = new Vector3(-1f, 4.3f, 0);
			HPBarBack[1].transform.localPosition = new Vector3(1f, 4.3f, 0);
			// Bar width is HP / 10, so HP 10 gives scale 1 and HP 4 gives 0.4.
			HPBar[0].transform.localScale = new Vector3(GameStatus.currentBoardStatus.GetHP(1) / 10f, 1, 1);
			HPBar[1].transform.localScale = new Vector3(GameStatus.currentBoardStatus.GetHP(2) / 10f, 1, 1);
		}else if(GameStatus.currentSceneState == SceneState.gameover){
			//按情况放置
			if(GameStatus.currentBoardStatus.GetHP(1) == 0 && GameStatus.currentBoardStatus.GetHP(2) > 0){
				//玩家1被击败
				man[0].transform.localPosition = new Vector3(-1f, 3.10f, 0);
				// A defeated actor is lowered to y 3.10 and turned 90 degrees; player 2 turns 270,
				// the other way.
				man[0].transform.localRotation = Quaternion.Euler(0, 0, 90);
				man[1].transform.localPosition = new Vector3(1f, 3.45f, 0);
				man[1].transform.localRotation = Quaternion.Euler(0, 0, 0);
			}else if(GameStatus.currentBoardStatus.GetHP(1) > 0 && GameStatus.currentBoardStatus.GetHP(2) == 0){
				//玩家2被击败
				man[0].transform.localPosition = new Vector3(-1f, 3.45f, 0);
				man[0].transform.localRotation = Quaternion.Euler(0, 0, 0);
				man[1].transform.localPosition = new Vector3(1f, 3.10f, 0);
				man[1].transform.localRotation = Quaternion.Euler(0, 0, 270);
			}else if(GameStatus.currentBoardStatus.GetHP(1) == 0 && GameStatus.currentBoardStatus.GetHP(2) == 0){
				//双方生命皆为0 （可能是主动投降）
				man[0].transform.localPosition = new Vector3(-1f, 3.10f, 0);
				man[0].transform.localRotation = Quaternion.Euler(0, 0, 90);
				man[1].transform.localPosition = new Vector3(1f, 3.10f, 0);
				man[1].transform.localRotation = Quaternion.Euler(0, 0, 270);
			}else{
				//平手投降
				man[0].transform.localPosition = new Vector3(-1f, 3.45f, 0);
				man[0].transform.localRotation = Quaternion.Euler(0, 0, 0);
				man[1].transform.localPosition = new Vector3(1f, 3.45f, 0);
				man[1].transform.localRotation = Quaternion.Euler(0, 0, 0);
			}
			//显示生命条
			HPBarBack[0].transform.localPosition = new Vector3(-1f, 4.3f, 0);
			HPBarBack[1].transform.localPosition = new Vector3(1f, 4.3f, 0);
			HPBar[0].transform.localScale = new Vector3(GameStatus.currentBoardStatus.GetHP(1) / 10f, 1, 1);
			HPBar[1].transform.localScale = new Vector3(GameStatus.currentBoardStatus.GetHP(2) / 10f, 1, 1);
		}else{
			//隐蔽
			man[0].transform.localPosition = new Vector3(99f, 0, 0);
			man[1].transform.localPosition = new Vector3(99f, 0, 0);
			//隐蔽生命条
			HPBarBack[0].transform.localPosition = new Vector3(99f, 0, 0);
			HPBarBack[1].transform.localPosition = new Vector3(99f, 0, 0);
		}
	}
}
