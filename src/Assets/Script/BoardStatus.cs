/*
 * Holds the full state of an 8x8 board game between party 1 and party 2 and applies its rules:
 * setup, move generation, moves and captures, weapon and experience changes, turn switching,
 * forced losses at low piece counts and the final verdict. Each piece is stored twice. The
 * per-square matrices are indexed [x-1, y-1] with 1-based coordinates, and the per-party lists are
 * indexed [party-1, id-1]; MoveChess and CheckHPCritical update both views together. Move
 * generation reads choosedX/Y, and MoveChess reads choosedX/Y and targetX/Y, so those fields must
 * be set before the calls. CheckGameOver then either ends the game through JudgeEnding or hands
 * the turn to the other party, and AIThinking runs the same generators for party 2 and plays the
 * best-scored move.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoardStatus{

		/// <summary>
		/// CheckCanMoveHere only generates moves when this is PlayingState.choosed; CheckGameOver
		/// sets it to none or AIThinking when it hands over the turn.
		/// </summary>
		public PlayingState currentPlayingState;
		/// <summary>
		/// 1-based column and row of the selected piece, with 0 meaning nothing is selected. The
		/// move generators and MoveChess read these, and AIThinking overwrites them piece by piece.
		/// </summary>
		public int choosedX;
		public int choosedY;
		/// <summary>
		/// 1-based destination square that MoveChess moves the selected piece to.
		/// </summary>
		public int targetX;
		public int targetY;
		/// <summary>
		/// MoveChess and GiveUpOneHand each add one; ResetBoard sets it back to 0.
		/// </summary>
		public int roundStepCount;
		/// <summary>
		/// CheckGameOver also sets 3 when both sides reach zero pieces at once, and JudgeEnding
		/// treats that value as a draw.
		/// </summary>
		public int deadParty;//0的话游戏还没结束，1就是玩家1赢了，2是玩家2赢了
		/// <summary>
		/// ResetBoard, GiveUpOneHand, MoveChess and CheckHPCritical set this true after they change
		/// the board; nothing in this class sets it back to false.
		/// </summary>
		public bool readyToUpdataCOPvP;
		/// <summary>
		/// Ids are unique only within a party, so a piece is identified by its partyMatrix value
		/// together with its id, which is also the index pair into the per-party lists.
		/// </summary>
		public int[,] idMatrix = new int[8,8];//如果此处没有棋子，编号为0；如果有棋子，编号为1至12
		public int[,] partyMatrix = new int[8,8];//各格子所属的队伍，0为无，1为平民，2为歹徒
		public int[,] expMatrix = new int[8,8];//各格子上的经验值，0至2，另外，只有自由格子上的经验值会大于0
		/// <summary>
		/// The level also selects the movement pattern: 0 gives knight jumps, 1 diagonal rays, 2
		/// straight rays and 3 both kinds of ray.
		/// </summary>
		public int[,] lvMatrix = new int[8,8];//各格子上的武器等级，0至3
		/// <summary>
		/// Only terrain 2 blocks movement (see CanStand), and ResetBoard leaves the outer ring as
		/// 2, so moves from the starting layout stay inside the 6x6 area from 2 to 7.
		/// </summary>
		public int[,] terrainMatrix = new int[8,8];//土地坐标矩阵，0为草地，1为自由区域，2为墙壁区域
		/// <summary>
		/// Rebuilt on every generation pass and emptied by ClearCanMoveMatrix.
		/// </summary>
		public bool[,] canMoveHere = new bool[8,8];//是否能移动到这里
		/// <summary>
		/// Marks weapon shop squares with the owning party; ResetBoard marks only row y = 7 for
		/// party 2, and TakeOutWeaponFromBackup fires only when this value equals the moving party.
		/// </summary>
		public int[,] weaponMatrix = new int[8,8];//武器类型矩阵，0为无，1为平民，2为歹徒
		/// <summary>
		/// Row p-1 holds party p and column id-1 holds piece id; the size of 16 leaves slots beyond
		/// the 12 ids that ResetBoard and GetHP use.
		/// </summary>
		public int[,] expList = new int[2,16];//经验列表，两个数组分别代表1P和2P的
		public int[,] lvList = new int[2,16];//等级列表，两个数组分别代表1P和2P的
		/// <summary>
		/// A zero X or Y marks a removed piece, since GetHP counts only pieces whose two
		/// coordinates are both above zero.
		/// </summary>
		public int[,] posXList = new int[2,16];//横坐标列表，两个数组分别代表1P和2P的
		public int[,] posYList = new int[2,16];//纵坐标列表，两个数组分别代表1P和2P的
		/// <summary>
		/// Starts as 2, but the constructor's ResetBoard sets it to 1; throughout the class, 3 -
		/// currentTurnPlayer gives the opposing party.
		/// </summary>
		public int currentTurnPlayer = 2;//当前回合的玩家
		/// <summary>
		/// Indexed by weapon level, 0 to 3.
		/// </summary>
		string[] weaponName = {"手掌", "棒球棍", "砍刀", "猎枪"};
		/// <summary>
		/// Indexed by the attacker's level; MoveChess replaces S with the attacker's party name and
		/// E with the victim's.
		/// </summary>
		string[] attackDesc = {"S打了E一掌", "S用棒球棒击打了E", "S用砍刀砍了E一下", "S对E开了一枪"};
		/// <summary>
		/// Indexed by party - 1.
		/// </summary>
		string[] partyName = {"平民", "歹徒"};
		/// <summary>
		/// Indexed by party - 1, this counts every capture, while the next field counts only
		/// captures made at a level above 0; JudgeEnding chooses the ending from these counts.
		/// </summary>
		public int[] attackCount = new int[2];
		public int[] fatalAttackCount = new int[2];
		/// <summary>
		/// Index 0 holds party 1's ending text and index 1 holds party 2's; JudgeEnding fills both.
		/// </summary>
		public string[] endingStr = new string[2];
		public string endingTotalStr = string.Empty;
		/// <summary>
		/// Per-party countdown used by CheckHPCritical, restarted at 11 by ResetBoard.
		/// </summary>
		public int[] HPCriticalPrepareStep = new int[2];


		
		public BoardStatus(){
				ResetBoard();
		}

		/// <summary>
		/// Restores the starting position: walls everywhere, a 6x6 floor from 2 to 7, party 1 on
		/// rows 2 and 3, party 2 on rows 6 and 7, and party 2's shop on row 7. Experience and
		/// levels go to zero, the counters are reset and party 1 is set to move.
		/// </summary>
		public void ResetBoard(){

			//初始化某些属性
			for(int y=1; y<=8; y++){
					for(int x=1; x<=8; x++){
							idMatrix[x-1, y-1] = 0;//先将全部格子处理成空格
							partyMatrix[x-1, y-1] = 0;
							expMatrix[x-1, y-1] = 0;
							lvMatrix[x-1, y-1] = 0;
							terrainMatrix[x-1, y-1] = 2;//先将全部格子处理成墙外
							weaponMatrix[x-1, y-1] = 0;
					}
			}

			//将仓库放在它自己的位置
			for(int x=2; x<=7; x++){
				// Row index 6 is y = 7, the back row of party 2.
				weaponMatrix[x-1, 6] = 2;
			}

			//在墙里的空间，将地形设定成平地
			for(int y=2; y<=7; y++){
				for(int x=2; x<=7; x++){
					terrainMatrix[x-1, y-1] = 1;
				}
			}

			//在平民的格子，放置平民
			for(int y=2; y<=3; y++){
				for(int x=2; x<=7; x++){
					// Numbers ids 1 to 12 row by row: (2,2) gets 1, (7,2) gets 6, (2,3) gets 7 and
					// (7,3) gets 12; party 2 below uses the same numbering on rows 6 and 7.
					idMatrix[x-1, y-1] = (y-2)*6 + x - 1;
					partyMatrix[x-1, y-1] = 1;
				}
			}

			//在歹徒的格子，放置歹徒
			for(int y=6; y<=7; y++){
				for(int x=2; x<=7; x++){
					idMatrix[x-1, y-1] = (y-6)*6 + x - 1;
					partyMatrix[x-1, y-1] = 2;
				}
			}

			//让经验和等级两个列表清0
			for(int p=1; p<=2; p++){
					// Only ids 1 to 12 are reset here, so list slots 13 to 16 keep whatever they
					// held.
					for(int id = 1; id <= 12; id++){
							expList[p-1, id-1] = 0;
							lvList[p-1, id-1] = 0;
							// Column from id: id 1 gives 2, id 6 gives 7 and id 7 wraps back to 2,
							// which matches the placement loops above.
							posXList[p-1, id-1] = (id-1) % 6 + 2;
					}
			}
			//但是，要依次设定好横纵坐标
			for(int id = 1; id <= 12; id++){
				// CeilToInt(id/6f) is 1 for ids 1 to 6 and 2 for ids 7 to 12, so party 1 lands on
				// rows 2 and 3 and party 2 on rows 6 and 7.
				posYList[0, id-1] = 1 + Mathf.CeilToInt(id/6f);
				posYList[1, id-1] = 5 + Mathf.CeilToInt(id/6f);
			}


			roundStepCount = 0;
			attackCount[0] = 0;
			attackCount[1] = 0;
			fatalAttackCount[0] = 0;
			fatalAttackCount[1] = 0;
			deadParty = 0;
			// The decrement comes before the check in CheckHPCritical, so the 11th call made while
			// a side has three or fewer pieces removes that side's first piece.
			HPCriticalPrepareStep[0] = 11;
			HPCriticalPrepareStep[1] = 11;
			readyToUpdataCOPvP = true;
			currentTurnPlayer = 1;
			currentPlayingState = PlayingState.none;
			choosedX = 0;
			choosedY = 0;
		}

		/// <summary>
		/// Zeroes every list position for ids 1 to 16 of both parties, so GetHP reports 0 for both
		/// sides until positions are set again; the matrices, levels and experience are left as
		/// they are.
		/// </summary>
		public void ClearBoard(){
			//让横纵坐标两个列表清0
			for(int p=1; p<=2; p++){
				for(int id = 1; id <= 16; id++){
					posXList[p-1, id-1] = 0;
					posYList[p-1, id-1] = 0;
				}
			}
			choosedX = 0;
			choosedY = 0;
		}

		/// <summary>
		/// Recomputes the legal destinations of the selected piece. moveSolutionList is cleared
		/// first because the generators append to it through AddMoveSolutionWithCalcProb; in any
		/// state other than choosed, both outputs stay empty.
		/// </summary>
		public void CheckCanMoveHere(){
			ClearCanMoveMatrix();
			moveSolutionList.Clear();
			if(currentPlayingState == PlayingState.choosed){
					// A level outside 0 to 3 produces no moves.
					int tLv = lvMatrix[choosedX-1, choosedY-1];
					if(tLv == 0){
						CheckKnight();
					}else if(tLv == 1){
						CheckBishop();
					}else if(tLv == 2){
						CheckRook();
					}else if(tLv == 3){
						CheckBishop();
						CheckRook();
					}
			}
		}

		public void ClearCanMoveMatrix(){
			for(int y=1; y<=8; y++){
					for(int x=1; x<=8; x++){
							canMoveHere[x-1, y-1] = false;
					}
			}
		}

		/// <summary>
		/// Tries all eight knight offsets around the selected square and lets CheckKnightX filter
		/// each one.
		/// </summary>
		void CheckKnight(int mode = 1){
					CheckKnightX(choosedX+2, choosedY-1);
					CheckKnightX(choosedX+1, choosedY-2);
					CheckKnightX(choosedX-1, choosedY-2);
					CheckKnightX(choosedX-2, choosedY-1);
					CheckKnightX(choosedX-2, choosedY+1);
					CheckKnightX(choosedX-1, choosedY+2);	
					CheckKnightX(choosedX+1, choosedY+2);	
					CheckKnightX(choosedX+2, choosedY+1);	
		}

		/// <summary>
		/// Accepts a square that is on the board, is not wall and does not hold a piece of the side
		/// to move, so both empty and enemy squares count; jumps ignore any pieces in between.
		/// </summary>
		void CheckKnightX(int tx, int ty){
			if(tx >= 1 && tx <= 8 && ty >= 1 && ty <= 8){
					if(CanStand(terrainMatrix[tx-1, ty-1])){//如果此处可以走，就开始判定此处是否是空格
							if(partyMatrix[tx-1, ty-1] != currentTurnPlayer){//不允许走到己方棋子
									canMoveHere[tx-1, ty-1] = true;
									AddMoveSolutionWithCalcProb(choosedX, choosedY, tx, ty);
							}
					}
			}
		}

		/// <summary>
		/// Walks four diagonal rays from the selected square in the order (+1,-1), (-1,-1),
		/// (-1,+1), (+1,+1). Each ray stops before a wall or an own piece, and stops right after
		/// adding the first enemy square. Example: from (4,4), with (5,5) empty and an enemy at
		/// (6,6), the last ray adds (5,5) and (6,6) and then stops.
		/// </summary>
		void CheckBishop(int mode = 1){
				int tempX, tempY;
				tempX = choosedX;
				tempY = choosedY;
				tempX ++;
				tempY --;
				while(tempX <= 8 && tempY >= 1){
						if(CanStand(terrainMatrix[tempX-1, tempY-1])){
								if(partyMatrix[tempX-1, tempY-1] == currentTurnPlayer){//总是不允许走到己方棋子
										break;
								}else if(partyMatrix[tempX-1, tempY-1] == 3 - currentTurnPlayer){//如果存在敌方棋子，可以走到那里，但后面都不能走了
										canMoveHere[tempX-1, tempY-1] = true;//敌方棋子那里设定为真，并且中止循环
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempX ++;
										tempY --;
										break;
								}else{//如果不是以上两种情况，也就是没有棋子，那么直接走
										canMoveHere[tempX-1, tempY-1] = true;
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempX ++;
										tempY --;
								}
						}else{
							break;
						}
				}
					
				tempX = choosedX;
				tempY = choosedY;
				tempX --;
				tempY --;
				while(tempX >= 1 && tempY >= 1){
						if(CanStand(terrainMatrix[tempX-1, tempY-1])){
								if(partyMatrix[tempX-1, tempY-1] == currentTurnPlayer){//总是不允许走到己方棋子
										break;
								}else if(partyMatrix[tempX-1, tempY-1] == 3 - currentTurnPlayer){//如果存在敌方棋子，可以走到那里，但后面都不能走了
										canMoveHere[tempX-1, tempY-1] = true;//敌方棋子那里设定为真，并且中止循环
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempX --;
										tempY --;
										break;
								}else{//如果不是以上两种情况，也就是没有棋子，那么直接走
										canMoveHere[tempX-1, tempY-1] = true;
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempX --;
										tempY --;
								}
						}else{
							break;
						}
				}

				tempX = choosedX;
				tempY = choosedY;
				tempX --;
				tempY ++;
				while(tempX >= 1 && tempY <= 8){
						if(CanStand(terrainMatrix[tempX-1, tempY-1])){
								if(partyMatrix[tempX-1, tempY-1] == currentTurnPlayer){//总是不允许走到己方棋子
										break;
								}else if(partyMatrix[tempX-1, tempY-1] == 3 - currentTurnPlayer){//如果存在敌方棋子，可以走到那里，但后面都不能走了
										canMoveHere[tempX-1, tempY-1] = true;//敌方棋子那里设定为真，并且中止循环
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempX --;
										tempY ++;
										break;
								}else{//如果不是以上两种情况，也就是没有棋子，那么直接走
										canMoveHere[tempX-1, tempY-1] = true;
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempX --;
										tempY ++;
								}
						}else{
							break;
						}
				}

				tempX = choosedX;
				tempY = choosedY;
				tempX ++;
				tempY ++;
				while(tempX <= 8 && tempY <= 8){
						if(CanStand(terrainMatrix[tempX-1, tempY-1])){
								if(partyMatrix[tempX-1, tempY-1] == currentTurnPlayer){//总是不允许走到己方棋子
										break;
								}else if(partyMatrix[tempX-1, tempY-1] == 3 - currentTurnPlayer){//如果存在敌方棋子，可以走到那里，但后面都不能走了
										canMoveHere[tempX-1, tempY-1] = true;//敌方棋子那里设定为真，并且中止循环
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempX ++;
										tempY ++;
										break;
								}else{//如果不是以上两种情况，也就是没有棋子，那么直接走
										canMoveHere[tempX-1, tempY-1] = true;
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempX ++;
										tempY ++;
								}
						}else{
							break;
						}
				}
			
		}

		/// <summary>
		/// Walks rays the same way as CheckBishop, but along the four straight directions, in the
		/// order +x, -y, -x, +y.
		/// </summary>
		void CheckRook(int mode = 1){
				int tempX, tempY;
				tempX = choosedX;
				tempY = choosedY;
				tempX ++;
				while(tempX <= 8){
						if(CanStand(terrainMatrix[tempX-1, tempY-1])){
								if(partyMatrix[tempX-1, tempY-1] == currentTurnPlayer){//总是不允许走到己方棋子
										break;
								}else if(partyMatrix[tempX-1, tempY-1] == 3 - currentTurnPlayer){//如果存在敌方棋子，可以走到那里，但后面都不能走了
										canMoveHere[tempX-1, tempY-1] = true;//敌方棋子那里设定为真，并且中止循环
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempX ++;
										break;
								}else{//如果不是以上两种情况，也就是没有棋子，那么直接走
										canMoveHere[tempX-1, tempY-1] = true;
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempX ++;
								}
						}else{
							break;
						}
				}
					
				tempX = choosedX;
				tempY = choosedY;
				tempY --;
				while(tempY >= 1){
						if(CanStand(terrainMatrix[tempX-1, tempY-1])){
								if(partyMatrix[tempX-1, tempY-1] == currentTurnPlayer){//总是不允许走到己方棋子
										break;
								}else if(partyMatrix[tempX-1, tempY-1] == 3 - currentTurnPlayer){//如果存在敌方棋子，可以走到那里，但后面都不能走了
										canMoveHere[tempX-1, tempY-1] = true;//敌方棋子那里设定为真，并且中止循环
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempY --;
										break;
								}else{//如果不是以上两种情况，也就是没有棋子，那么直接走
										canMoveHere[tempX-1, tempY-1] = true;
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempY --;
								}
						}else{
							break;
						}
				}

				tempX = choosedX;
				tempY = choosedY;
				tempX --;
				while(tempX >= 1){
						if(CanStand(terrainMatrix[tempX-1, tempY-1])){
								if(partyMatrix[tempX-1, tempY-1] == currentTurnPlayer){//总是不允许走到己方棋子
										break;
								}else if(partyMatrix[tempX-1, tempY-1] == 3 - currentTurnPlayer){//如果存在敌方棋子，可以走到那里，但后面都不能走了
										canMoveHere[tempX-1, tempY-1] = true;//敌方棋子那里设定为真，并且中止循环
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempX --;
										break;
								}else{//如果不是以上两种情况，也就是没有棋子，那么直接走
										canMoveHere[tempX-1, tempY-1] = true;
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempX --;
								}
						}else{
							break;
						}
				}

				tempX = choosedX;
				tempY = choosedY;
				tempY ++;
				while(tempY <= 8){
						if(CanStand(terrainMatrix[tempX-1, tempY-1])){
								if(partyMatrix[tempX-1, tempY-1] == currentTurnPlayer){//总是不允许走到己方棋子
										break;
								}else if(partyMatrix[tempX-1, tempY-1] == 3 - currentTurnPlayer){//如果存在敌方棋子，可以走到那里，但后面都不能走了
										canMoveHere[tempX-1, tempY-1] = true;//敌方棋子那里设定为真，并且中止循环
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempY ++;
										break;
								}else{//如果不是以上两种情况，也就是没有棋子，那么直接走
										canMoveHere[tempX-1, tempY-1] = true;
										AddMoveSolutionWithCalcProb(choosedX, choosedY, tempX, tempY);
										tempY ++;
								}
						}else{
							break;
						}
				}
			
		}

		/// <summary>
		/// A pass is recorded only on party 1's turn; on party 2's turn nothing changes, and this
		/// method never switches turns itself.
		/// </summary>
		public void GiveUpOneHand(){
			if(currentTurnPlayer == 1){
				roundStepCount ++;
				readyToUpdataCOPvP = true;
				GameStatus.textBulletList.Add(new TextBullet("平民原地不动", GameStatus.getBulletTextRect(6), Color.black, 80f));
			}
		}

		/// <summary>
		/// Moves the piece at choosedX/Y to targetX/Y. It takes that piece's id to update the list
		/// row of the side to move, so the chosen square must hold a piece of that side.
		/// </summary>
		public void MoveChess(){
			ClearCanMoveMatrix();
			int chessId = idMatrix[choosedX-1, choosedY-1];
			// deadId and tempLv are read before the copy below overwrites the target square:
			// deadId tells whether this move is a capture, and tempLv keeps the victim's weapon
			// level.
			int deadId = idMatrix[targetX-1, targetY-1];
			int tempLv = lvMatrix[targetX-1, targetY-1];
			roundStepCount ++;
			idMatrix[targetX-1, targetY-1] = idMatrix[choosedX-1, choosedY-1];
			partyMatrix[targetX-1, targetY-1] = partyMatrix[choosedX-1, choosedY-1];
			expMatrix[targetX-1, targetY-1] = expMatrix[choosedX-1, choosedY-1];
			lvMatrix[targetX-1, targetY-1] = lvMatrix[choosedX-1, choosedY-1];
			idMatrix[choosedX-1, choosedY-1] = 0;
			partyMatrix[choosedX-1, choosedY-1] = 0;
			expMatrix[choosedX-1, choosedY-1] = 0;
			lvMatrix[choosedX-1, choosedY-1] = 0;
			// chessId is the mover's id, so the moving side's row is the one updated.
			posXList[currentTurnPlayer-1, chessId-1] = targetX;
			posYList[currentTurnPlayer-1, chessId-1] = targetY;
			if(deadId > 0){//如果移动的目的地不是空格，而是发生了攻击
					// 2 - currentTurnPlayer is the opposing party's row: party 1 moving gives row
					// 1 and party 2 moving gives row 0. Zeroing the position removes the victim
					// from GetHP.
					expList[2-currentTurnPlayer, deadId-1] = 0;
					lvList[2-currentTurnPlayer, deadId-1] = 0;
					posXList[2-currentTurnPlayer, deadId-1] = 0;
					posYList[2-currentTurnPlayer, deadId-1] = 0;
					// lvMatrix at the target now holds the attacker's level, so the text and the
					// sound (4 plus level) describe the weapon used, before any weapon is taken.
					string attackStr = attackDesc[lvMatrix[targetX-1, targetY-1]].Replace("S", partyName[currentTurnPlayer-1]).Replace("E", partyName[2-currentTurnPlayer]);//攻击的描述
					GameSound.Play(4+lvMatrix[targetX-1, targetY-1]);//武器声音
					GameStatus.textBulletList.Add(new TextBullet(attackStr, GameStatus.getBulletTextRect(attackStr.Length), Color.black, 80f));
					attackCount[currentTurnPlayer-1] ++;
					// A capture made at any level above 0 counts as fatal; both counts are taken
					// before RobWeaponFromEnemy can raise the level.
					if(lvMatrix[targetX-1, targetY-1] > 0){
						fatalAttackCount[currentTurnPlayer-1] ++;
					}
					// The attacker takes the victim's weapon only when it is strictly better; an
					// equal or lower weapon disappears with the victim.
					if(tempLv > lvMatrix[targetX-1, targetY-1]){//发生武器切换，即夺下的武器的等级比较高
							RobWeaponFromEnemy(chessId, tempLv);
					}
					if(currentTurnPlayer == 1){//如果是玩家1（平民，攻击歹徒）
							//先给周围的歹徒加经验值
						if(targetX < 8 && partyMatrix[targetX, targetY-1] == 2 && expMatrix[targetX, targetY-1] + lvMatrix[targetX, targetY-1] < 3){//如果向右相邻的地方有歹徒
								expList[2-currentTurnPlayer, idMatrix[targetX, targetY-1]-1] += 1;
								expMatrix[targetX, targetY-1] += 1;
								GameStatus.textBulletList.Add(new TextBullet("歹徒怒火中烧", GameStatus.getBulletTextRect(6), Color.black, 80f));
						}
						if(targetX > 1 && partyMatrix[targetX-2, targetY-1] == 2 && expMatrix[targetX-2, targetY-1] + lvMatrix[targetX-2, targetY-1] < 3){//如果向左相邻的地方有歹徒
							expList[2-currentTurnPlayer, idMatrix[targetX-2, targetY-1]-1] += 1;
							expMatrix[targetX-2, targetY-1] += 1;
							GameStatus.textBulletList.Add(new TextBullet("歹徒怒火中烧", GameStatus.getBulletTextRect(6), Color.black, 80f));
						}
						if(targetY < 8 && partyMatrix[targetX-1, targetY] == 2 && expMatrix[targetX-1, targetY] + lvMatrix[targetX-1, targetY] < 3){//如果向下相邻的地方有歹徒
							expList[2-currentTurnPlayer, idMatrix[targetX-1, targetY]-1] += 1;
							expMatrix[targetX-1, targetY] += 1;
							GameStatus.textBulletList.Add(new TextBullet("歹徒怒火中烧", GameStatus.getBulletTextRect(6), Color.black, 80f));
						}
						if(targetY > 1 && partyMatrix[targetX-1, targetY-2] == 2 && expMatrix[targetX-1, targetY-2] + lvMatrix[targetX-1, targetY-2] < 3){//如果向上相邻的地方有歹徒
							expList[2-currentTurnPlayer, idMatrix[targetX-1, targetY-2]-1] += 1;
							expMatrix[targetX-1, targetY-2] += 1;
							GameStatus.textBulletList.Add(new TextBullet("歹徒怒火中烧", GameStatus.getBulletTextRect(6), Color.black, 80f));
						}
						
					}else if(currentTurnPlayer == 2){//如果是玩家2（歹徒，攻击平民）
							// The party 2 attacker gains experience from its own capture under the
							// same cap of 3, then may turn that experience into levels if the
							// capture square is its own shop.
							if(lvList[currentTurnPlayer-1, chessId-1] + expList[currentTurnPlayer-1, chessId-1] < 3){
								expList[currentTurnPlayer-1, chessId-1] += 1;
								expMatrix[targetX-1, targetY-1] += 1;
								GameStatus.textBulletList.Add(new TextBullet("歹徒怒火中烧", GameStatus.getBulletTextRect(6), Color.black, 80f));
							}
							TakeOutWeaponFromBackup(chessId);//如果是武器店，就检查武器店的情况，执行武器切换
					}
			}else{//如果移动目的地是格子
					// A plain move also checks for a shop, so entering the shop without capturing
					// still converts experience.
					TakeOutWeaponFromBackup(chessId);//如果是武器店，就检查武器店的情况，执行武器切换
			}
			readyToUpdataCOPvP = true;
		}

		/// <summary>
		/// Replaces the mover's level with the victim's in both the list and the target square, and
		/// leaves experience untouched.
		/// </summary>
		void RobWeaponFromEnemy(int chessId, int tempLv){
			lvList[currentTurnPlayer-1, chessId-1] = tempLv;
			lvMatrix[targetX-1, targetY-1] = tempLv;
			if(currentTurnPlayer == 1){//平民直接获得武器
				GameStatus.textBulletList.Add(new TextBullet("平民夺下了" + weaponName[tempLv], GameStatus.getBulletTextRect(8), Color.black, 80f));
			}else{//歹徒夺回武器
				GameStatus.textBulletList.Add(new TextBullet("歹徒夺回了" + weaponName[tempLv], GameStatus.getBulletTextRect(8), Color.black, 80f));
			}
		}

		/// <summary>
		/// Turns all of the mover's experience into levels when it stands on its own side's shop,
		/// capping at 3 and dropping any excess. Example: level 2 with experience 2 sums to 4, is
		/// capped to 3, and experience drops to 0. The list and the square are capped separately.
		/// </summary>
		void TakeOutWeaponFromBackup(int chessId){
			//如果棋子进入己方的武器店，并且这个棋子具有经验值，就从后备箱里取出武器
			if(weaponMatrix[targetX-1, targetY-1] == currentTurnPlayer && expList[currentTurnPlayer-1, chessId-1] > 0){
				lvList[currentTurnPlayer-1, chessId-1] += expList[currentTurnPlayer-1, chessId-1];
				lvMatrix[targetX-1, targetY-1] += expList[currentTurnPlayer-1, chessId-1];
				if(lvList[currentTurnPlayer-1, chessId-1] > 3){
					lvList[currentTurnPlayer-1, chessId-1] = 3;
				}
				if(lvMatrix[targetX-1, targetY-1] > 3){
					lvMatrix[targetX-1, targetY-1] = 3;
				}
				expMatrix[targetX-1, targetY-1] = 0;
				expList[currentTurnPlayer-1, chessId-1] = 0;
				GameStatus.textBulletList.Add(new TextBullet("歹徒从后备箱里取出了" + weaponName[lvList[currentTurnPlayer-1, chessId-1]], GameStatus.getBulletTextRect(13), Color.black, 80f));
			}
		}

		/// <summary>
		/// Grass (0) and floor (1) can both be stood on; only 2 blocks.
		/// </summary>
		bool CanStand(int terrainId){
			if(terrainId == 2){//墙外区域两边都不能走
				return false;
			}
			return true;
		}

		/// <summary>
		/// Decides from the piece counts: one side at zero ends the game with that side as
		/// deadParty, both at zero gives 3, and otherwise the turn passes to the other party. In
		/// LocalPVE the state becomes AIThinking when party 2 is to move; for game types other than
		/// LocalPVP and LocalPVE, the playing state is left as it is.
		/// </summary>
		public void CheckGameOver(){
				if(GetHP(1) == 0 && GetHP(2) > 0){
						deadParty = 1;
						JudgeEnding();
				}else if(GetHP(2) == 0 && GetHP(1) > 0){
						Debug.Log("daitusi");
						deadParty = 2;
						JudgeEnding();
				}else if(GetHP(1) == 0 && GetHP(2) == 0){
						deadParty = 3;
						JudgeEnding();
				}else{
						currentTurnPlayer = 3 - currentTurnPlayer;
						if(GameStatus.currentGameType == GameType.LocalPVP){
							currentPlayingState = PlayingState.none;
						}else if(GameStatus.currentGameType == GameType.LocalPVE){
							if(currentTurnPlayer == 2){
								currentPlayingState = PlayingState.AIThinking;//电脑开始思考
							}else{
								currentPlayingState = PlayingState.none;
							}
						}
				}
		}

		/// <summary>
		/// Chooses both sides' ending texts and an overall ending from the losing side and the
		/// attack counters, then moves the game to the game-over scene. If party 1 lost, the branch
		/// depends on whether party 2 ever captured with a weapon, then on party 1's own captures.
		/// If party 2 lost, it depends on how many weapon captures party 1 made: none, exactly one,
		/// or more.
		/// </summary>
		void JudgeEnding(){
				if(deadParty == 1){
						endingStr[0] = "平民结局：\n被杀";
						if(fatalAttackCount[1] == 0){
								if(fatalAttackCount[0] > 0){
										endingStr[1] = "歹徒结局：\n过失杀人罪，\n5年有期徒刑";
										endingTotalStr = "总结局1：\n谦让的歹徒";
								}else if(attackCount[0] > 0){
										endingStr[1] = "歹徒结局：\n过失杀人罪，\n5年有期徒刑";
										endingTotalStr = "总结局2：\n比赛事故1";
								}else{
										endingStr[1] = "歹徒结局：\n故意伤害致死罪，\n10年有期徒刑";
										endingTotalStr = "总结局3：\n沉默的沙袋1";
								}
						}else{
								if(fatalAttackCount[0] > 0){
										endingStr[1] = "歹徒结局：\n故意杀人罪，\n死缓";
										endingTotalStr = "总结局4：\n自卫失败";
								}else{
										endingStr[1] = "歹徒结局：\n故意杀人罪，\n死刑";
										endingTotalStr = "总结局5：\n穷凶极恶";
								}
						}
				}else if(deadParty == 2){
						endingStr[1] = "歹徒结局：\n被反杀";
						if(fatalAttackCount[0] == 0){
								if(fatalAttackCount[1] > 0){
										endingStr[0] = "平民结局：\n正当防卫";
										endingTotalStr = "总结局6：\n武林高仙";
								}else if(attackCount[1] > 0){
										endingStr[0] = "平民结局：\n过失杀人罪，\n5年有期徒刑";
										endingTotalStr = "总结局7：\n比赛事故2";
								}else{
										endingStr[0] = "平民结局：\n故意伤害致死罪，\n10年有期徒刑";
										endingTotalStr = "总结局8：\n沉默的沙袋2";
								}
						}else if(fatalAttackCount[0] == 1){
								if(fatalAttackCount[1] > 0){
										endingStr[0] = "平民结局：\n正当防卫";
										endingTotalStr = "总结局9：\n标准正当防卫";
								}else if(attackCount[1] > 0){
										endingStr[0] = "平民结局：\n过失杀人罪，\n3年有期徒刑";
										endingTotalStr = "总结局10：\n恐吓型歹徒";
								}else{
										endingStr[0] = "平民结局：\n过失杀人罪，\n7年有期徒刑";
										endingTotalStr = "总结局11：\n走错片场的COSER";
								}
						}else{
								if(fatalAttackCount[1] > 0){
										endingStr[0] = "平民结局：\n很可能防卫过当";
										endingTotalStr = "总结局12：\n常见防卫过当";
								}else if(attackCount[1] > 0){
										endingStr[0] = "平民结局：\n故意伤害致死罪，\n10年有期徒刑";
										endingTotalStr = "总结局13：\n吸铁石";
								}else{
										endingStr[0] = "平民结局：\n故意杀人罪，\n无期徒刑";
										endingTotalStr = "总结局14：\n武器店老板被杀事件";
								}
						}

				}else if(deadParty == 3){//两个人同时血量为0，平局
						// currentTurnPlayer is not switched when the game ends, so this is the
						// side that made the last move; party 2 moving last gives ending 15, and
						// party 1 gives ending 16.
						if(currentTurnPlayer == 2){
							endingStr[0] = "平民结局：\n被杀";
							endingStr[1] = "歹徒结局：\n重伤而死";
							endingTotalStr = "总结局15：\n同归于尽1";
						}else{
							endingStr[0] = "平民结局：\n重伤而死";
							endingStr[1] = "歹徒结局：\n被杀";
							endingTotalStr = "总结局16：\n同归于尽2";
						}
				}
				// JudgeEnding is only called with deadParty set to 1, 2 or 3, so this branch
				// always ends the game.
				if(deadParty > 0){
						GameStatus.currentSceneState = SceneState.gameover;
						GameStatus.EndGame();
				}
		}

		/// <summary>
		/// Counts a party's pieces by scanning ids 1 to 12 in its list row; a piece counts only
		/// while both of its coordinates are positive.
		/// </summary>
		public int GetHP(int party){
				int hp = 0;
				for(int i=1; i<=12; i++){
						if(posXList[party-1, i-1] > 0 && posYList[party-1, i-1] > 0){
								hp ++;
						}
				}
				return hp;
		}

		/// <summary>
		/// Once the side to move has three or fewer pieces, each call lowers its countdown. When
		/// the countdown reaches 0 it is held there, so from then on every call removes one of that
		/// side's pieces.
		/// </summary>
		public void CheckHPCritical(){
				bool foundChess = false;//是否已经找到要杀死的棋子了
				int yStart = 7;//棋盘上杀人循环的y起始位置
				int yEnd = 1;//棋盘上杀人循环的y结束位置
				int yStep = -1;//棋盘上杀人循环的y步长
				if(GetHP(currentTurnPlayer) <= 3){
						HPCriticalPrepareStep[currentTurnPlayer - 1] --;
						if(HPCriticalPrepareStep[currentTurnPlayer - 1] <= 0){
								HPCriticalPrepareStep[currentTurnPlayer - 1] = 0;
								foundChess = false;
								// Party 1 scans rows 7 down to 2 and party 2 scans rows 2 up to 7,
								// with x from 2 to 7 in each row; the loop stops when y reaches
								// yEnd, so yEnd itself is never visited. The first own piece found
								// is removed, so each side loses its piece farthest toward the
								// other side's starting rows first.
								if(currentTurnPlayer == 2){
										yStart = 2;
										yEnd = 8;
										yStep = 1;
								}
								for(int y=yStart; Mathf.Abs(y-yEnd)>0; y+=yStep){
										for(int x=2; x<=7; x++){
												if(partyMatrix[x-1, y-1] == currentTurnPlayer){
														int chessId = idMatrix[x-1, y-1];
														// Clears the piece from both the list and the
														// matrices, so GetHP drops by one.
														expList[currentTurnPlayer-1, chessId-1] = 0;
														lvList[currentTurnPlayer-1, chessId-1] = 0;
														posXList[currentTurnPlayer-1, chessId-1] = 0;
														posYList[currentTurnPlayer-1, chessId-1] = 0;
														partyMatrix[x-1, y-1] = 0;
														idMatrix[x-1, y-1] = 0;
														expMatrix[x-1, y-1] = 0;
														lvMatrix[x-1, y-1] = 0;
														string deadStr = partyName[currentTurnPlayer-1] + "身受重伤，自动损失1点生命值";
														GameStatus.textBulletList.Add(new TextBullet(deadStr, GameStatus.getBulletTextRect(deadStr.Length), Color.black, 80f));
														GameSound.Play(8);//重伤的效果音
														foundChess = true;
														break;
												}
										}
										// The inner break only leaves the x loop; this one stops
										// the row scan, so at most one piece is removed per call.
										if(foundChess){
											break;
										}
								}
						}
						Debug.Log("hp" + currentTurnPlayer + " = " + GetHP(currentTurnPlayer) + ",HPCriticalPrepareStep" + currentTurnPlayer + "= " + HPCriticalPrepareStep[currentTurnPlayer - 1]);
						readyToUpdataCOPvP = true;
				}
		}

		/// <summary>
		/// Filled by the move generators through AddMoveSolutionWithCalcProb; each entry holds a
		/// from square, a to square and a score.
		/// </summary>
		public List<MoveSolution> moveSolutionList = new List<MoveSolution>();//代表所有棋子的所有移动方案，有坐标，有标注的概率的列表
		//电脑思考
		public void AIThinking(){
				moveSolutionList.Clear();
				for(int i=1; i<=12; i++){
						if(posXList[2-1, i-1] > 0 && posYList[2-1, i-1] > 0){//先确定每个活着的AI棋子
								choosedX = posXList[2-1, i-1];
								choosedY = posYList[2-1, i-1];
								int tLv = lvMatrix[choosedX-1, choosedY-1];
								if(tLv == 0){
									CheckKnight();
								}else if(tLv == 1){
									CheckBishop();
								}else if(tLv == 2){
									CheckRook();
								}else if(tLv == 3){
									CheckBishop();
									CheckRook();
								}
						}
				}
				moveSolutionList.Sort(new MoveSolutionComparer());//先排序（从小到大排序）
				choosedX = moveSolutionList[moveSolutionList.Count-1].choosedX;//取最大概率的方案
				choosedY = moveSolutionList[moveSolutionList.Count-1].choosedY;
				targetX = moveSolutionList[moveSolutionList.Count-1].targetX;
				targetY = moveSolutionList[moveSolutionList.Count-1].targetY;//设定为实际触发的走法
				MoveChess();//移动
		}

		/// <summary>
		/// Scores a candidate move and appends it, with higher scores preferred by AIThinking. The
		/// first matching rule wins, in this order: shop visit with experience, capture, move
		/// toward higher y with experience, anything else. The random bonus is at most 0.5 while
		/// base scores are whole numbers, so it only breaks ties between equal bases.
		/// </summary>
		void AddMoveSolutionWithCalcProb(int x1, int y1, int x2, int y2){
				//走法1，带着经验值进入己方武器店取武器
				if(expMatrix[x1-1, y1-1] > 0 && expMatrix[x1-1, y1-1] + lvMatrix[x1-1, y1-1] <= 3 && weaponMatrix[x2-1, y2-1] == currentTurnPlayer){
						// Example: a piece with level 1 and experience 1 stepping onto an empty
						// shop square scores 10 + 1 + 1 + 0 = 12, plus the bonus.
						moveSolutionList.Add(new MoveSolution(x1, y1, x2, y2, 10 + lvMatrix[x1-1, y1-1] + expMatrix[x1-1, y1-1] + lvMatrix[x2-1, y2-1] + Random.Range(0f, 0.5f)));
				}else if(partyMatrix[x2-1, y2-1] == 3 - currentTurnPlayer){//走法2，攻击敌方棋子
						// Captures favour better-armed victims: taking an enemy at level 2 scores
						// 7 plus the bonus, and no capture can reach the minimum shop score of 11.
						moveSolutionList.Add(new MoveSolution(x1, y1, x2, y2, 5 + lvMatrix[x2-1, y2-1] + Random.Range(0f, 0.5f)));
				}else if(expMatrix[x1-1, y1-1] > 0 && expMatrix[x1-1, y1-1] + lvMatrix[x1-1, y1-1] <= 3 && y2 > y1){//走法3，带着经验值向下移动
						// The score grows with the destination row and with experience: reaching y
						// = 6 with experience 1 gives 6 - 2 + 1 = 5, which ties a capture of a
						// level 0 enemy up to the bonus.
						moveSolutionList.Add(new MoveSolution(x1, y1, x2, y2, y2 - 2 + expMatrix[x1-1, y1-1] + Random.Range(0f, 0.5f)));
				}else{//走法n，随便动
						// A base of -5 ranks every other move below all three rules above, so
						// among these moves only the bonus decides.
						moveSolutionList.Add(new MoveSolution(x1, y1, x2, y2, -5f + Random.Range(0f, 0.5f)));
				}
		}
}
