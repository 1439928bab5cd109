/*
 * Rule tests call BoardStatus methods directly, on new boards or on the game's board after
 * Play.Start, and check its matrices and counters. Cells are indexed [x-1, y-1] and pieces
 * [party-1, id-1]. Party 1 is the civilians and party 2 the gangsters. Move and Reach set the
 * fields a click would set, then call the same methods the display calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

//游戏状态是静态的，测试不能并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//各项功能所依靠的规则
public class RuleTests
{
	//按UnitDisplayManager的做法：选中(x1,y1)上的棋子，走到(x2,y2)
	static void Move(BoardStatus b, int party, int x1, int y1, int x2, int y2)
	{
		// No reachability check is made, so a test can make moves a player could not click.
		b.currentTurnPlayer = party;
		b.choosedX = x1;
		b.choosedY = y1;
		b.targetX = x2;
		b.targetY = y2;
		b.MoveChess();
	}

	//选中(x,y)后可以走到的格子，如"25 34"
	static string Reach(BoardStatus b, int x, int y)
	{
		b.currentPlayingState = PlayingState.choosed;
		b.choosedX = x;
		b.choosedY = y;
		b.CheckCanMoveHere();
		// Cells are listed as "xy" ordered by x, then y, since i / 8 is x-1 and i % 8 is y-1.
		return string.Join(" ", Enumerable.Range(0, 64).Where(i => b.canMoveHere[i / 8, i % 8]).Select(i => $"{i / 8 + 1}{i % 8 + 1}"));
	}

	[Fact]
	public void NewBoardLetsAFistPieceOnlyToTheKnightsCellsInsideTheWalls()
	{
		BoardStatus board = new BoardStatus();
		Assert.Equal(12, board.GetHP(1));
		Assert.Equal(12, board.GetHP(2));
		Assert.Equal(1, board.currentTurnPlayer);
		// A level-0 piece at (3,2) reaches only the knight cells (2,4) and (4,4).
		Assert.Equal("24 44", Reach(board, 3, 2));
	}

	[Theory]
	[InlineData(1, "25 34 54 65 76")]
	[InlineData(2, "44 45 46")]
	[InlineData(3, "25 34 44 45 46 54 65 76")]
	public void WeaponsMoveAsBishopRookOrBothUpToTheFirstEnemy(int lv, string cells)
	{
		BoardStatus b = new BoardStatus();
		// From (4,3), level 1 goes diagonally to (2,5), (3,4), (5,4), (6,5) and (7,6), and level 2
		// goes straight up to (4,6), its first enemy. Level 3 combines both.
		Play.Arm(b, 4, 3, lv);
		Assert.Equal(cells, Reach(b, 4, 3));
	}

	[Fact]
	public void CivilianAttackCapturesRobsAHigherWeaponAndEnragesTheGangstersBeside()
	{
		BoardStatus b = new BoardStatus();
		Play.Arm(b, 3, 6, 1);
		Play.Arm(b, 2, 6, 2);
		b.expMatrix[1, 5] = 1;
		// A fist attack from (3,3) takes (3,6) and robs its level 1, dropping gangster HP to 11.
		// The attack counts but is not fatal. The gangsters on (4,6), (3,7) and (2,6) end with 1
		// exp.
		Move(b, 1, 3, 3, 3, 6);
		Assert.Equal((1, 1, 11), (b.partyMatrix[2, 5], b.lvMatrix[2, 5], b.GetHP(2)));
		Assert.Equal(1, b.lvList[0, 7]);
		Assert.Equal((1, 0), (b.attackCount[0], b.fatalAttackCount[0]));
		Assert.Equal((1, 1, 1), (b.expMatrix[3, 5], b.expMatrix[2, 6], b.expMatrix[1, 5]));
		Assert.Equal(1, b.expList[1, b.idMatrix[3, 5] - 1]);
		// Attacking (4,7) with the weapon keeps level 1 and counts as fatal, and it raises the exp
		// beside it to 2, 2 and 1.
		Move(b, 1, 3, 6, 4, 7);
		Assert.Equal((1, 2, 1), (b.lvMatrix[3, 6], b.attackCount[0], b.fatalAttackCount[0]));
		Assert.Equal((2, 2, 1), (b.expMatrix[3, 5], b.expMatrix[2, 6], b.expMatrix[4, 6]));
	}

	[Fact]
	public void GangsterGainsExpByAttackingUpToThreeAndTakesAWeaponFromTheTrunk()
	{
		BoardStatus b = new BoardStatus();
		// With only (3,6) and (5,6) left, a fist attack on (3,3) costs the civilians 1 HP and
		// gives the attacker 1 exp.
		Play.Keep(b, 2, (3, 6), (5, 6));
		Move(b, 2, 3, 6, 3, 3);
		Assert.Equal((1, 0, 11), (b.attackCount[1], b.fatalAttackCount[1], b.GetHP(1)));
		Assert.Equal((1, 1), (b.expMatrix[2, 2], b.expList[1, 1]));
		Move(b, 2, 3, 3, 4, 5);
		Assert.Equal(0, b.lvMatrix[3, 4]);
		// Moving onto (4,7) gives weapon level 1 and spends the exp to 0, while the move to (4,5)
		// gave no weapon.
		Move(b, 2, 4, 5, 4, 7);
		Assert.Equal((1, 1, 0, 0), (b.lvMatrix[3, 6], b.lvList[1, 1], b.expMatrix[3, 6], b.expList[1, 1]));
		Play.Arm(b, 5, 6, 3);
		// A level-3 attack counts as fatal and gives no exp.
		Move(b, 2, 5, 6, 5, 3);
		Assert.Equal((0, 1), (b.expMatrix[4, 2], b.fatalAttackCount[1]));
	}

	[Fact]
	public void CriticalHPCountsDownElevenTurnsThenLosesTheFrontPiece()
	{
		BoardStatus b = new BoardStatus();
		// A check with four civilians left sets the counter to 11. Ten more checks with three left
		// bring the counter to 1 with HP 3.
		Play.Keep(b, 1, (2, 2), (5, 3), (7, 2), (4, 2));
		Play.Keep(b, 2, (3, 6), (4, 6), (6, 7));
		b.currentTurnPlayer = 1;
		b.CheckHPCritical();
		Assert.Equal(11, b.HPCriticalPrepareStep[0]);
		Play.Keep(b, 1, (2, 2), (5, 3), (7, 2));
		for (int turn = 1; turn <= 10; turn++)
		{
			b.CheckHPCritical();
		}
		Assert.Equal((3, 1), (b.GetHP(1), b.HPCriticalPrepareStep[0]));
		b.CheckHPCritical();
		// The next check removes (5,3), and the one after removes (2,2) but keeps (7,2). So the
		// civilian lost is the highest row, then the leftmost.
		Assert.Equal((2, 0, 0), (b.GetHP(1), b.HPCriticalPrepareStep[0], b.partyMatrix[4, 2]));
		b.CheckHPCritical();
		Assert.Equal((0, 1), (b.partyMatrix[1, 1], b.partyMatrix[6, 1]));
		b.currentTurnPlayer = 2;
		for (int turn = 1; turn <= 11; turn++)
		{
			b.CheckHPCritical();
		}
		// Gangsters lose (3,6), then (4,6), and keep (6,7): their lowest row goes first, then the
		// leftmost.
		Assert.Equal((0, 2), (b.partyMatrix[2, 5], b.partyMatrix[3, 5]));
		b.CheckHPCritical();
		Assert.Equal((0, 2), (b.partyMatrix[3, 5], b.partyMatrix[5, 6]));
	}

	[Theory]
	[InlineData(1, 1, 1, 0, 0, 1, 1)]
	[InlineData(1, 1, 0, 0, 0, 1, 2)]
	[InlineData(1, 0, 0, 1, 0, 1, 3)]
	[InlineData(1, 1, 1, 1, 1, 1, 4)]
	[InlineData(1, 0, 0, 1, 1, 1, 5)]
	[InlineData(2, 0, 0, 1, 1, 1, 6)]
	[InlineData(2, 0, 0, 1, 0, 1, 7)]
	[InlineData(2, 1, 0, 0, 0, 1, 8)]
	[InlineData(2, 1, 1, 1, 1, 1, 9)]
	[InlineData(2, 1, 1, 1, 0, 1, 10)]
	[InlineData(2, 1, 1, 0, 0, 1, 11)]
	[InlineData(2, 2, 2, 1, 1, 1, 12)]
	[InlineData(2, 2, 2, 1, 0, 1, 13)]
	[InlineData(2, 2, 2, 0, 0, 1, 14)]
	[InlineData(3, 1, 1, 1, 1, 2, 15)]
	[InlineData(3, 1, 1, 1, 1, 1, 16)]
	public void EndingIsJudgedByWhoDiedAndWhoAttackedWithWhat(int dead, int attack1, int fatal1, int attack2, int fatal2, int turn, int ending)
	{
		Play.Start();
		BoardStatus b = GameStatus.currentBoardStatus;
		for (int party = 1; party <= 2; party++)
		{
			// dead is a bit mask: 1 empties the civilians, 2 the gangsters, 3 both.
			if ((dead & party) != 0)
			{
				Play.Keep(b, party);
			}
		}
		b.attackCount = new[] { attack1, attack2 };
		b.fatalAttackCount = new[] { fatal1, fatal2 };
		b.currentTurnPlayer = turn;
		b.CheckGameOver();
		Assert.StartsWith("总结局" + ending + "：", b.endingTotalStr);
		Assert.Equal(SceneState.gameover, GameStatus.currentSceneState);
	}

	[Fact]
	public void ComputerTakesTheTrunkBeforeAnAttackAndAnAttackBeforeAnyMove()
	{
		BoardStatus b = new BoardStatus();
		Move(b, 1, 3, 2, 4, 4);
		b.currentTurnPlayer = 2;
		// The computer's reply is expected to capture the civilian on (4,4).
		b.AIThinking();
		Assert.Equal(2, b.partyMatrix[3, 3]);

		b = new BoardStatus();
		Play.Keep(b, 2, (4, 6));
		b.expMatrix[3, 5] = 1;
		b.expList[1, 2] = 1;
		// A lone gangster with 1 exp leaves the civilian on (5,4) alone and instead reaches row 7,
		// where it gains level 1.
		Move(b, 1, 5, 3, 5, 4);
		b.currentTurnPlayer = 2;
		b.AIThinking();
		Assert.Equal(1, b.partyMatrix[4, 3]);
		Assert.Equal(1, b.lvMatrix[b.posXList[1, 2] - 1, 6]);
	}

	[Fact]
	public void MessagesStackDownwardsOffTheRightEdgeAndScrollAway()
	{
		Scene scene = Play.Start();
		// A 5-character message gets a 120 by 24 box at x = 540. The next message starts 40
		// further right and 36 lower.
		Rect first = GameStatus.getBulletTextRect(5);
		Assert.Equal((540f, 0f, 120f, 24f), (first.x, first.y, first.width, first.height));
		GameStatus.printErrorInfoBullet("出错");
		Rect second = GameStatus.getBulletTextRect(2);
		Assert.Equal((580f, 36f), (second.x, second.y));
		for (int i = 1; i <= 19; i++)
		{
			GameStatus.printErrorInfoBullet("出错");
		}
		// With 20 messages queued, the next one returns to the top row, far right at x = 2140.
		Rect next = GameStatus.getBulletTextRect(2);
		Assert.Equal((2140f, 0f), (next.x, next.y));
		// Leaves one message, which is still drawn after 7.2 s and gone from the screen and the
		// list by 7.4 s.
		GameStatus.textBulletList.RemoveRange(1, 19);
		scene.Do("wait 7.2");
		Assert.Single(GUI.drawn);
		scene.Do("wait 0.2");
		Assert.Empty(GUI.drawn);
		Assert.Empty(GameStatus.textBulletList);
	}

	[Fact]
	public void SlotDataKeepsItsFieldsInXmlAndFlagsADamagedSlot()
	{
		SlotData saved = new SlotData { currentSlotVersion = 3, maxScore = 77 };
		SlotData loaded = new SlotData();
		loaded.LoadFromXMLString(saved.GameSlotXMLString);
		// A round trip through XML keeps the version and maxScore with errorId 0. XML holding only
		// a version sets errorId 1.
		Assert.Equal((0, 3, 77), (loaded.errorId, loaded.currentSlotVersion, loaded.maxScore));
		loaded.LoadFromXMLString("<slotData><version>4</version></slotData>");
		Assert.Equal(1, loaded.errorId);
	}

	[Fact]
	public void HandheldTouchesMoveFromWhereTheyDropAndJumpInTheirCorner()
	{
		Play.Start(os: OperatingSystemFamily.Other);
		// The jump state is reset by hand because Start re-initializes only GameStatus, GameSlot
		// and GameSound.
		GameActionStatus.jumpFinished = false;
		GameActionStatus.jumpLastTime = 0;
		(float x, TouchPhase phase, bool moving, float radius)[] steps =
		{
			(300, TouchPhase.Began, false, 0), (400, TouchPhase.Moved, true, 1), (270, TouchPhase.Stationary, true, 0.2f), (241, TouchPhase.Moved, false, 0),
		};
		// A touch dropped at x = 300 moves at radius 1 when dragged to 400 and at 0.2 when held at
		// 270, and it stops at 241. The drop point then reads 240.
		foreach ((float x, TouchPhase phase, bool moving, float radius) in steps)
		{
			Input.touches = new[] { new Touch { position = new Vector2(x, 100), phase = phase } };
			PlayerLoop.Frame();
			Assert.Equal((true, moving), (GameActionStatus.playerAreaTouched, GameActionStatus.isMoving));
			Assert.Equal(radius, GameActionStatus.radius, 3);
		}
		Assert.Equal(240f, GameActionStatus.dropPosition.x);
		// A touch held at (1100, 150) starts a jump that is still running at frame 10 and finished
		// by frame 20.
		for (int frame = 1; frame <= 20; frame++)
		{
			Input.touches = new[] { new Touch { position = new Vector2(1100, 150), phase = TouchPhase.Stationary } };
			PlayerLoop.Frame();
			if (frame == 10)
			{
				Assert.Equal((true, false), (GameActionStatus.jumpTouched, GameActionStatus.jumpFinished));
			}
		}
		Assert.True(GameActionStatus.jumpFinished);
	}
}
