/*
 * Feature tests drive the scene the way a player would and check the result. Each test that
 * touches the game begins with Play.Start, which resets the shared static state. It then feeds
 * clicks, buttons, keys and waits through scene.Do or the Play helpers, and checks the text from
 * scene.Show(), the board grid read through Cell and Count, or saved and static values. Game time
 * only passes through PlayerLoop.Frame at 0.02 s a frame, so every wait and FPS value follows from
 * that frame length.
 */
using System.Linq;
using UnityEngine;
using Xunit;

//每项功能一个短测试：像玩家那样驱动示例搭出的场景，检查画面与保存下来的东西
public class FeatureTests
{
	/// <summary>
	/// Read afresh at each use, so it names the board of the game the current test started, not one
	/// captured earlier.
	/// </summary>
	static BoardStatus Board => GameStatus.currentBoardStatus;

	[Fact]
	public void StartUpLoadsTheSlotBuildsTheDisplayAndReachesTheTitle()
	{
		Scene scene = null;
		// With no slot passed, the fresh prefs file holds none, so start-up is expected to log a
		// missing-slot message.
		string log = Play.Log(() => scene = Play.Start());
		Assert.Contains("not exist slot", log);
		Assert.StartsWith("canvas COTitle:", scene.Show());
		// The board display already holds 3 × 64 = 192 children on the title, yet shows no piece
		// or highlight mark.
		Assert.Equal(3 * 64, scene.board.transform.childCount);
		Assert.Equal(0, scene.Count("R") + scene.Count("B") + scene.Count("["));
	}

	[Fact]
	public void TitleIsShownOnlyOnTheTitle()
	{
		Scene scene = Play.Start();
		// Opening help from the title hides the title canvas, and closing help brings it back.
		scene.Do("button GotoHelp");
		Assert.DoesNotContain("COTitle", scene.Show());
		scene.Do("button ExitHelp");
		Assert.Contains("COTitle", scene.Show());
	}

	[Fact]
	public void TwoPlayerGameSetsTheBoardAndGivesCiviliansTheFirstTurn()
	{
		Scene scene = Play.Start();
		scene.Do("button StartLocalPVP");
		// For x from 2 to 7, rows 2 and 3 hold civilians and rows 6 and 7 hold gangsters, all at
		// weapon level 0, each rendered as four characters.
		for (int x = 2; x <= 7; x++)
		{
			Assert.Equal(new[] { " R0 ", " R0 ", " B0 ", " B0 " }, new[] { 2, 3, 6, 7 }.Select(y => scene.Cell(x, y)));
		}
		string screen = scene.Show();
		Assert.DoesNotContain("COTitle", screen);
		// A turn hint at x = -130 marks the civilians' turn and one at x = 130 the gangsters'.
		// Both bars read 1.2, which is 12 HP shown divided by ten.
		Assert.Contains("turnHint at (-130, -290)", screen);
		Assert.Contains("平民 standing, HP bar 1.2", screen);
		Assert.Contains("歹徒 standing, HP bar 1.2", screen);
	}

	[Fact]
	public void GameAgainstTheComputerTakesNoClicksOnTheGangstersTurn()
	{
		Scene scene = Play.Start();
		scene.Do("button StartLocalPVE");
		// Count("0") counts each cell holding a level digit 0, so 24 means all 12 + 12 pieces
		// start unarmed.
		Assert.Equal(24, scene.Count("0"));
		scene.Move(3, 2, 4, 4);
		// After the civilian move it is the computer's turn, so clicking a gangster must not
		// select it, and its cell stays unbracketed.
		scene.Click(3, 6);
		Assert.Equal(" B0 ", scene.Cell(3, 6));
		Assert.Equal(GameType.LocalPVE, GameStatus.currentGameType);
	}

	[Fact]
	public void PickingAPieceLightsItsCellsAndAClickElsewhereCancels()
	{
		Scene scene = Play.Start();
		scene.Do("button StartLocalPVP");
		// Choosing (3,2) brackets its own cell and its two reachable cells, (2,4) and (4,4): three
		// brackets in all.
		scene.Click(3, 2);
		Assert.Equal(new[] { "[R0]", "[  ]", "[  ]" }, new[] { scene.Cell(3, 2), scene.Cell(2, 4), scene.Cell(4, 4) });
		Assert.Equal(3, scene.Count("["));
		// Clicking an unreachable enemy cell clears the selection. The second click, with nothing
		// chosen, must not select that enemy either.
		scene.Click(6, 6);
		Assert.Equal(0, scene.Count("["));
		scene.Click(6, 6);
		Assert.Equal(0, scene.Count("["));
	}

	[Fact]
	public void AttackCapturesRobsTheWeaponEnragesTheGangstersAndPassesTheTurn()
	{
		Scene scene = Play.Start();
		scene.Do("button StartLocalPVP");
		scene.Move(3, 2, 4, 4);
		scene.Move(7, 6, 6, 4);
		// Gives the gangster on (5,6) a level-1 weapon so that the capture can take it.
		Play.Arm(Board, 5, 6, 1);
		scene.Show();
		// A level-0 piece capturing a level-1 one becomes R1, which leaves 11 unarmed gangsters.
		scene.Move(4, 4, 5, 6);
		Assert.Equal(" R1 ", scene.Cell(5, 6));
		Assert.Equal(11, scene.Count("B0"));
		// One more frame lets the capture's sound and messages reach the screen. The gangster bar
		// drops to 1.1 for 11 HP, and three labels read 1.
		PlayerLoop.Frame();
		string screen = scene.Show();
		Assert.Contains("sound sound4 at volume 0.70", screen);
		Assert.Contains(": 平民打了歹徒一掌", screen);
		Assert.Contains(": 平民夺下了棒球棍", screen);
		Assert.Contains(": 歹徒怒火中烧", screen);
		Assert.Contains("label at (360, 352): 1", screen);
		Assert.Contains("label at (232, 352): 1", screen);
		Assert.Contains("label at (296, 288): 1", screen);
		Assert.Contains("turnHint at (130, -290)", screen);
		Assert.Contains("歹徒 standing, HP bar 1.1", screen);
	}

	[Fact]
	public void ComputerMovesTwoSecondsAfterThePlayer()
	{
		Scene scene = Play.Start();
		scene.Do("button StartLocalPVE");
		scene.Move(3, 2, 4, 4);
		// At 0.02 s a frame, 1.9 s is too early for the computer's reply, while 2.1 s in all is
		// enough. By then a gangster has taken (4,4) and the turn is back with the civilians.
		scene.Do("wait 1.9");
		Assert.Equal(" R0 ", scene.Cell(4, 4));
		scene.Do("wait 0.2");
		Assert.Equal(" B0 ", scene.Cell(4, 4));
		Assert.Contains("turnHint at (-130, -290)", scene.Show());
	}

	[Fact]
	public void CiviliansMayStandStillForATurn()
	{
		Scene scene = Play.Start();
		scene.Do("button StartLocalPVP");
		// Giving up a move passes the turn to the gangsters, and all 12 civilians stay unarmed and
		// in place.
		scene.Do("button GiveUpOneHand");
		string screen = scene.Show();
		Assert.Contains("turnHint at (130, -290)", screen);
		Assert.Contains(": 平民原地不动", screen);
		Assert.Equal(12, scene.Count("R0"));
	}

	[Fact]
	public void ThreePiecesLeftCountDownElevenTurnsThenLoseOneEachTurn()
	{
		Scene scene = Play.Start();
		scene.Do("button StartLocalPVP");
		// Leaves the civilians three pieces, and the next passed turn shows the countdown status.
		Play.Keep(Board, 1, (2, 2), (5, 3), (7, 2));
		scene.Do("button GiveUpOneHand");
		Assert.Contains("debuff1 at (0, 0): 残血状态：10回合后进入重伤状态", scene.Show());
		// Twenty more passes alternate the two sides until the countdown runs out. The heavy-wound
		// state then costs HP each turn, so the bar reads 0.2 and (5,3) is empty.
		for (int i = 1; i <= 20; i++)
		{
			scene.Do("button GiveUpOneHand");
		}
		string screen = scene.Show();
		Assert.Contains("debuff1 at (0, 0): 重伤状态：每回合掉1点生命值", screen);
		Assert.Contains("sound sound8", screen);
		Assert.Contains("平民 standing, HP bar 0.2", screen);
		Assert.Equal(" .. ", scene.Cell(5, 3));
	}

	[Fact]
	public void PvPPanelMarksTheCasesTheEndingsJudgeBy()
	{
		Scene scene = Play.Start();
		scene.Do("button StartLocalPVP");
		string screen = scene.Show();
		// At the start only red_case_2 is shown. A black mark appears once a gangster has
		// captured, here on (4,4).
		Assert.Contains("red_case_2", screen);
		Assert.DoesNotContain("red_case_1", screen);
		Assert.DoesNotContain("black_case", screen);
		scene.Move(3, 2, 4, 4);
		scene.Move(3, 6, 4, 4);
		screen = scene.Show();
		Assert.Contains("black_case_1 at (240, -333)", screen);
		Assert.DoesNotContain("black_case_2", screen);
		// The counters are set directly to reach panel states that play would take long to build.
		// Two civilian attacks, both fatal, switch the red mark to red_case_1, and one fatal
		// gangster attack plus the next gangster move bring black_case_2.
		Board.attackCount[0] = 2;
		Board.fatalAttackCount[0] = 2;
		scene.Do("button GiveUpOneHand");
		screen = scene.Show();
		Assert.Contains("red_case_1 at (-32, -333)", screen);
		Assert.DoesNotContain("red_case_2", screen);
		Assert.DoesNotContain("black_case_2", screen);
		Board.fatalAttackCount[1] = 1;
		scene.Move(2, 6, 3, 4);
		Assert.Contains("black_case_2 at (240, -372)", scene.Show());
	}

	[Fact]
	public void LastPieceLostEndsTheGameWithItsVerdictAndSavesTheSlot()
	{
		Scene scene = Play.Start();
		scene.Do("button StartLocalPVP");
		// Leaves the gangsters a single piece on (5,6). It moves to (6,4), and the civilian from
		// (5,2) captures it there, which ends the game.
		Play.Keep(Board, 2, (5, 6));
		scene.Move(3, 2, 4, 4);
		scene.Move(5, 6, 6, 4);
		// Nothing is saved to the slot before the game ends.
		Assert.False(PlayerPrefs.HasKey("_slot"));
		scene.Move(5, 2, 6, 4);
		string screen = scene.Show();
		Assert.Contains("canvas COGameOver:", screen);
		Assert.Contains("ending1 at (0, 0): 平民结局： 故意伤害致死罪， 10年有期徒刑", screen);
		Assert.Contains("ending2 at (0, 0): 歹徒结局： 被反杀", screen);
		Assert.Contains("ending3 at (0, 0): 总结局8： 沉默的沙袋2", screen);
		Assert.Contains("平民 standing, HP bar 1.2", screen);
		Assert.Contains("歹徒 fallen, HP bar 0.0", screen);
		// The saved slot XML records this game's score as maxScore 30.
		Assert.Contains("<maxScore>30</maxScore>", PlayerPrefs.GetString("_slot"));
	}

	[Fact]
	public void ReturnToTitleClearsTheBoard()
	{
		Scene scene = Play.Start();
		scene.Do("button StartLocalPVP");
		// A chosen piece is left highlighted, so returning to the title must clear highlights as
		// well as pieces and the character figures.
		scene.Click(3, 2);
		scene.Do("button ReturnFromPlayingOrGameoverToTitle");
		Assert.Equal(0, scene.Count("R") + scene.Count("B") + scene.Count("["));
		string screen = scene.Show();
		Assert.StartsWith("canvas COTitle:", screen);
		Assert.DoesNotContain("standing", screen);
	}

	[Fact]
	public void HelpHasTwoPagesBothWaysAndGoesBackWhereItWas()
	{
		Scene scene = Play.Start();
		scene.Do("button StartLocalPVP");
		// Help is opened from a two-player game, so ExitHelp must return to that game's canvas
		// rather than the title.
		scene.Do("button GotoHelp");
		string screen = scene.Show();
		Assert.StartsWith("canvas COHelp:", screen);
		Assert.Contains("page at (0, 0): 页码：1/2", screen);
		Assert.Contains("desc1 at (0, 34)", screen);
		Assert.DoesNotContain("QQGroup", screen);
		// Going back from page 1 wraps to page 2 of 2, and going forward from page 2 wraps to page
		// 1.
		scene.Do("button ChangeHelpPage -1");
		screen = scene.Show();
		Assert.Contains("页码：2/2", screen);
		Assert.DoesNotContain("desc1", screen);
		Assert.Contains("QQGroup3 at (0, -229)", screen);
		scene.Do("button ChangeHelpPage 1");
		Assert.Contains("页码：1/2", scene.Show());
		scene.Do("button ExitHelp");
		Assert.StartsWith("canvas COPvP:", scene.Show());
	}

	[Fact]
	public void VolumeMovesInStepsOfFiveWithinFiveToHundred()
	{
		Scene scene = Play.Start();
		// Volume starts at 70 and moves by 5. One step up gives 75, thirty steps down stop at 5,
		// and thirty steps up stop at 100. Sounds play at volume / 100.
		scene.Do("button PlusVolume");
		Assert.Equal(75, GameSound.volume);
		for (int i = 0; i < 30; i++)
		{
			scene.Do("button MinusVolume");
		}
		Assert.Equal(5, GameSound.volume);
		Assert.Matches("sound sound. at volume 0.05", scene.Show());
		for (int i = 0; i < 30; i++)
		{
			scene.Do("button PlusVolume");
		}
		Assert.Equal(100, GameSound.volume);
		Assert.Matches("sound sound. at volume 1.00", scene.Show());
	}

	[Fact]
	public void SoundsPlayByTheirNumber()
	{
		Scene scene = Play.Start();
		scene.Show();
		GameStatus.printErrorInfoBullet("出错");
		GameSound.Play(8);
		GameSound.Play(9);
		GameSound.Play(0);
		PlayerLoop.Frame();
		string screen = scene.Show();
		// Exactly two sound lines are expected, sound2 then sound8, both at the default 0.70, so
		// sounds 9 and 0 add no line.
		Assert.Equal(new[] { "sound sound2 at volume 0.70", "sound sound8 at volume 0.70" }, screen.Split('\n').Where(line => line.StartsWith("sound")));
		Assert.Contains(": 出错", screen);
	}

	[Fact]
	public void CommunityButtonsOpenTheirLinks()
	{
		Scene scene = Play.Start();
		scene.Do("button GotoHelp");
		// Ids 0 to 6 are tried, but only ids 1 to 5 are expected to open a page, followed by the
		// one the site button opens.
		for (int id = 0; id <= 6; id++)
		{
			scene.Do("button OpenQQGroup " + id);
		}
		scene.Do("button OpenWeChatSite");
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }.Select(id => "https://community.example/group/" + id).Append("https://news.example/profile"), Application.openedURLs);
	}

	[Fact]
	public void EscapeAndTheQuitButtonQuitAndF5LogsTheScene()
	{
		Scene scene = Play.Start();
		// F5 writes the scene state to standard output, and Escape requests quit. The second Start
		// clears that request through PlayerLoop.Unload before the quit button sets it again.
		Assert.Equal("title", Play.Log(() => scene.Do("key F5")).Trim());
		Assert.False(Application.quitRequested);
		scene.Do("key Escape");
		Assert.True(Application.quitRequested);
		scene = Play.Start();
		scene.Do("button QuitApp");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void ScreenTextShowsScrollingMessagesExpCrimeCheckAndFps()
	{
		Scene scene = Play.Start();
		scene.Do("button StartLocalPVP");
		Assert.Contains("label at (86, 170): 平民攻击：0", scene.Show());
		scene.Move(3, 2, 4, 4);
		scene.Move(7, 6, 6, 4);
		scene.Move(4, 4, 5, 6);
		string screen = scene.Show();
		// A new message enters at x = 540, the right edge of the 540-wide screen, and after one
		// second of frames it has scrolled left into the 400s.
		Assert.Contains("label at (540, 0): 平民打了歹徒一掌", screen);
		Assert.Contains("label at (86, 170): 平民攻击：1", screen);
		Assert.Contains("label at (86, 196): 致命攻击：0", screen);
		Assert.Contains("label at (286, 170): 歹徒攻击：0", screen);
		scene.Move(2, 6, 3, 4);
		// Arms the civilian on (5,6) so that its next attack is a weapon attack, which the panel
		// counts as fatal.
		Play.Arm(Board, 5, 6, 2);
		scene.Do("wait 1");
		scene.Move(5, 6, 6, 6);
		screen = scene.Show();
		Assert.Matches(@"label at \(4\d\d, 0\): 平民打了歹徒一掌", screen);
		Assert.Contains("label at (86, 170): 平民攻击：2", screen);
		Assert.Contains("label at (86, 196): 致命攻击：1", screen);
		Assert.DoesNotContain("FPS", screen);
		// With the frame fixed at 0.02 s, one second of frames shows FPS=50.
		GameStatus.isShowingFps = true;
		scene.Do("wait 1");
		Assert.Contains("label at (0, 0): FPS=50", scene.Show());
	}

	[Fact]
	public void SlotIsLoadedAtStartAndADamagedOneIsReportedAndIgnored()
	{
		Scene scene = null;
		// A valid slot loads without a slot message and keeps its maxScore. A truncated one is
		// reported in the log, and the game still reaches the title.
		string log = Play.Log(() => scene = Play.Start("<slotData><version>2</version><maxScore>45</maxScore></slotData>"));
		Assert.DoesNotContain("slot", log);
		Assert.Equal(45, GameSlot.slot.maxScore);
		log = Play.Log(() => scene = Play.Start("<slotData><version>2"));
		Assert.Contains("wrong format in slot", log);
		Assert.StartsWith("canvas COTitle:", scene.Show());
	}

	[Fact]
	public void PieceBadgeShowsExpAndWeaponLevel()
	{
		Play.Start();
		// The badge is built by hand: a ChessInfo with a Text on each of two separate objects. One
		// frame then runs its Awake and Start before use.
		GameObject chess = new GameObject("chess");
		ChessInfo info = chess.AddComponent<ChessInfo>();
		info.textObjExp = new GameObject("exp");
		info.textObjLevel = new GameObject("level");
		UnityEngine.UI.Text exp = info.textObjExp.AddComponent<UnityEngine.UI.Text>();
		UnityEngine.UI.Text level = info.textObjLevel.AddComponent<UnityEngine.UI.Text>();
		PlayerLoop.Frame();
		string[] labels = new string[4];
		// For each level from 1 to 3, the piece is reset and given lv exp, so the exp label reads
		// lv, and is then levelled up. The two labels joined must give that level's mark, and slot
		// 0 of labels stays null.
		for (int lv = 1; lv <= 3; lv++)
		{
			info.ResetChessInfo(2, 3);
			for (int i = 0; i < lv; i++)
			{
				info.AddExp();
			}
			Assert.Equal(lv.ToString(), exp.text);
			info.LevelUp();
			labels[lv] = level.text + exp.text;
		}
		Assert.Equal(new[] { null, "X", "十", "米" }, labels);
		// At the top level, one more exp leaves the exp label empty.
		info.AddExp();
		Assert.Equal("", exp.text);
	}

	[Fact]
	public void MapAndDirectionHelpers()
	{
		// Map cells encode 0–61 as '0'–'9', 'A'–'Z' and 'a'–'z' and decode back. 62 and '#' both
		// end up as '0'.
		for (int n = 0; n <= 61; n++)
		{
			Assert.Equal(n, MyMathf.DecodeMapCell(MyMathf.EncodeMapCell(n)));
		}
		Assert.Equal("09AZaz", new string(new[] { 0, 9, 10, 35, 36, 61 }.Select(n => (char)MyMathf.EncodeMapCell(n)).ToArray()));
		Assert.Equal(new[] { '0', '0' }, new[] { (char)MyMathf.EncodeMapCell(62), (char)MyMathf.EncodeMapCell(MyMathf.DecodeMapCell('#')) });
		// Right turns cycle 1→2→3→4→1 and left turns run the other way. Back swaps 1 with 3 and 2
		// with 4, and gives 0 for 5.
		Assert.Equal(new[] { 2, 3, 4, 1 }, new[] { 1, 2, 3, 4 }.Select(MyMathf.RightDirection));
		Assert.Equal(new[] { 4, 1, 2, 3 }, new[] { 1, 2, 3, 4 }.Select(MyMathf.LeftDirection));
		Assert.Equal(new[] { 3, 4, 1, 2, 0 }, new[] { 1, 2, 3, 4, 5 }.Select(MyMathf.BackDirection));
		// DirectionFromP1ToP2 followed by DCoef recovers each step (dx, dy) from (3,3) to a cell
		// two away, including (0,0) for the same cell.
		for (int dx = -1; dx <= 1; dx++)
		{
			for (int dy = -1; dy <= 1; dy++)
			{
				Vector2 d = MyMathf.DCoef(MyMathf.DirectionFromP1ToP2(new Vector2(3, 3), new Vector2(3 + 2 * dx, 3 + 2 * dy)));
				Assert.Equal((dx, dy), ((int)d.x, (int)d.y));
			}
		}
		Assert.Equal(new[] { true, false, true, false, true }, new[] { MyMathf.NumberCompare(1, 2, 1), MyMathf.NumberCompare(1, 1, 1), MyMathf.NumberCompare(-1, 1, 2), MyMathf.NumberCompare(-1, 2, 2), MyMathf.NumberCompare(0, 1, 2) });
		// DoCalc on 5.6 and 2.4: operation 1 adds to 8, 2 gives 3.2 truncated to 3, 3 gives 13.44
		// truncated to 13, 4 gives about 2.33 truncated to 2, and 5 gives 0.
		Assert.Equal(new[] { 8, 3, 13, 2, 0 }, new[] { 1, 2, 3, 4, 5 }.Select(ope => MyMathf.DoCalc(5.6f, 2.4f, ope)));
	}

	[Fact]
	public void MovementKeysOnWindows()
	{
		// On Windows the left arrow alone moves at full radius 1 toward π. With D and shift added,
		// the next frame is expected at the slow radius 0.15 toward 0, and a frame with no key
		// added stops.
		Play.Start(os: OperatingSystemFamily.Windows);
		Input.heldKeys.Add(KeyCode.LeftArrow);
		PlayerLoop.Frame();
		Assert.Equal((true, 1.0f, 3.1415926f), (GameActionStatus.isMoving, GameActionStatus.radius, GameActionStatus.radian));
		Input.heldKeys.UnionWith(new[] { KeyCode.D, KeyCode.LeftShift });
		PlayerLoop.Frame();
		Assert.Equal((true, 0.15f, 0f), (GameActionStatus.isMoving, GameActionStatus.radius, GameActionStatus.radian));
		PlayerLoop.Frame();
		Assert.False(GameActionStatus.isMoving);
	}

	[Fact]
	public void ScreenIs540By960AndFullOnHandhelds()
	{
		Play.Start();
		// The screen is 540 by 960 on both platforms, but only the handheld family Other goes full
		// screen.
		Assert.Equal((540, 960, false), (Screen.width, Screen.height, Screen.fullScreen));
		Play.Start(os: OperatingSystemFamily.Other);
		Assert.Equal((540, 960, true), (Screen.width, Screen.height, Screen.fullScreen));
	}
}
