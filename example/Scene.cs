// 宿主的场景：像编辑器那样创建游戏对象、填好检视面板里的字段（美术用空白的占位对象），
// 再按命令驱动引擎替身（stubs/UnityEngine）的player loop，并把玩家看到的画面打印出来。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every GameObject made here registers as live, so each PlayerLoop.Frame a command runs drives all
/// these scripts.
/// </summary>
public class Scene
{
	public readonly ButtonManager buttons;
	public readonly UnitDisplayManager board;
	/// <summary>
	/// Only canvases made by NewCanvas go here; Show lists the enabled ones.
	/// </summary>
	readonly List<Canvas> canvases = new List<Canvas>();

	public Scene()
	{
		new GameObject("Main Camera").AddComponent<MainCamera>();
		new GameObject("LoadManager").AddComponent<LoadManager>();
		new GameObject("ControlManager").AddComponent<ControlManager>();
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		// Objects sound1 to sound8 fill slots 0 to 7, and Show reports a played sound by that
		// name.
		for (int i = 1; i <= 8; i++)
		{
			sound.soundList[i - 1] = new GameObject("sound" + i);
			sound.soundList[i - 1].AddComponent<AudioSource>();
		}

		//棋子预制体按帮属与武器等级命名：R0-R3 平民，B0-B3 歹徒
		board = new GameObject("UnitDisplayManager").AddComponent<UnitDisplayManager>();
		board.shineCellPrefab = new GameObject("shineCell");
		for (int lv = 0; lv < 4; lv++)
		{
			board.chessRedPrefab[lv] = new GameObject("R" + lv);
			board.chessBlackPrefab[lv] = new GameObject("B" + lv);
		}
		string[] partyName = { "平民", "歹徒" };
		// Index 0 is 平民 and 1 is 歹徒, and Show reads man and HPBar by the same index.
		for (int i = 0; i < 2; i++)
		{
			board.man[i] = new GameObject(partyName[i]);
			board.HPBarBack[i] = new GameObject(partyName[i] + "HPBarBack");
			board.HPBar[i] = new GameObject(partyName[i] + "HPBar");
		}

		NewCanvas("COTitle").AddComponent<COTitle>();
		COPvP pvp = NewCanvas("COPvP").AddComponent<COPvP>();
		pvp.red_case_1 = NewChild(pvp, "red_case_1");
		pvp.red_case_2 = NewChild(pvp, "red_case_2");
		pvp.black_case_1 = NewChild(pvp, "black_case_1");
		pvp.black_case_2 = NewChild(pvp, "black_case_2");
		pvp.turnHint = NewChild(pvp, "turnHint");
		pvp.debuff[0] = NewChild(pvp, "debuff1", true);
		pvp.debuff[1] = NewChild(pvp, "debuff2", true);
		COGameOver gameOver = NewCanvas("COGameOver").AddComponent<COGameOver>();
		for (int i = 0; i < 3; i++)
		{
			gameOver.endingObj[i] = NewChild(gameOver, "ending" + (i + 1), true);
		}
		COHelp help = NewCanvas("COHelp").AddComponent<COHelp>();
		help.pageIdObj = NewChild(help, "page", true);
		help.descObj[0] = NewChild(help, "desc1");
		help.descObj[1] = NewChild(help, "desc2");
		for (int i = 0; i < 3; i++)
		{
			help.QQGroup[i] = NewChild(help, "QQGroup" + (i + 1));
		}
		buttons = new GameObject("ButtonManager").AddComponent<ButtonManager>();

		//场景开始运行
		PlayerLoop.Frame();
	}

	GameObject NewCanvas(string name)
	{
		GameObject canvas = new GameObject(name);
		canvases.Add(canvas.AddComponent<Canvas>());
		return canvas;
	}

	/// <summary>
	/// The parent is set on the RectTransform that AddComponent has just made the object's
	/// transform, so the canvas lists the same transform the game later moves; only children given
	/// a Text have their text shown.
	/// </summary>
	static GameObject NewChild(Component canvas, string name, bool withText = false)
	{
		GameObject child = new GameObject(name);
		child.AddComponent<RectTransform>().parent = canvas.transform;
		if (withText)
		{
			child.AddComponent<Text>();
		}
		return child;
	}

	//执行一条命令，返回要打印的内容
	public string Do(string line)
	{
		// A blank line yields no words, so FirstOrDefault gives null.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
		case null:
			return "";
		// The release lasts one frame, since Frame ends with Input.Clear; for example, click 100
		// 200 sets mousePosition to (100, 200, 0).
		case "click" when words.Length == 3 && int.TryParse(words[1], out int x) && int.TryParse(words[2], out int y):
			Input.mousePosition = new Vector3(x, y, 0);
			Input.leftButtonReleased = true;
			PlayerLoop.Frame();
			return "";
		// The name must match a KeyCode member, as in key Escape.
		case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
			Input.releasedKeys.Add(key);
			PlayerLoop.Frame();
			return "";
		// && binds tighter than ||, so only the three-word form is checked for a number, and
		// int.Parse below cannot fail.
		case "button" when words.Length == 2 || words.Length == 3 && int.TryParse(words[2], out _):
			return Press(words[1], words.Skip(2).Select(n => (object)int.Parse(n)).ToArray());
		// The invariant culture reads 0.5 the same way in any locale; Wait then runs 0.02-second
		// frames until that much game time has passed.
		case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
			PlayerLoop.Wait(seconds);
			return "";
		case "show":
			return Show();
		}
		return "unknown command: " + line + "\n";
	}

	//按钮的OnClick：ButtonManager或UnitDisplayManager的公有方法
	string Press(string name, object[] args)
	{
		// ButtonManager is searched before UnitDisplayManager; DeclaredOnly skips inherited
		// methods, and a match must also take as many parameters as were given.
		foreach (MonoBehaviour target in new MonoBehaviour[] { buttons, board })
		{
			MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method != null && method.GetParameters().Length == args.Length)
			{
				method.Invoke(target, args);
				PlayerLoop.Frame();
				return "";
			}
		}
		return "no button " + name + (args.Length > 0 ? " with a number" : "") + "\n";
	}

	//玩家看到的画面：只读对象与本帧的记录
	public string Show()
	{
		StringBuilder screen = new StringBuilder();
		foreach (Canvas canvas in canvases.Where(c => c.enabled))
		{
			screen.AppendLine("canvas " + canvas.gameObject.name + ":");
			for (int i = 0; i < canvas.transform.childCount; i++)
			{
				Transform child = canvas.transform.GetChild(i);
				Vector3 p = child.localPosition;
				// Children moved past 270 sideways or past 480 vertically count as off screen, so
				// a child at (0, 600) is not listed.
				if (Math.Abs(p.x) <= 270 && Math.Abs(p.y) <= 480)
				{
					Text text = child.GetComponent<Text>();
					screen.AppendLine($"  {child.gameObject.name} at ({p.x}, {p.y}){(text == null ? "" : ": " + text.text.Replace("\n", " "))}");
				}
			}
		}
		// Frame clears GUI.drawn before OnGUI, so only the labels of the latest frame appear.
		foreach ((Rect position, string text) in GUI.drawn)
		{
			screen.AppendLine($"label at ({position.x:0}, {position.y:0}): {text}");
		}
		screen.AppendLine("board (R 平民, B 歹徒, digit: weapon level, [ ] lit):");
		foreach (string row in BoardRows())
		{
			screen.AppendLine(row);
		}
		for (int i = 0; i < 2; i++)
		{
			Transform man = board.man[i].transform;
			// A figure at an x of 50 or more is left out.
			if (man.localPosition.x < 50)
			{
				screen.AppendLine($"{man.gameObject.name} {(man.localRotation.eulerAngles.z == 0 ? "standing" : "fallen")}, HP bar {board.HPBar[i].transform.localScale.x:0.0}");
			}
		}
		foreach (AudioSource sound in AudioSource.played)
		{
			screen.AppendLine($"sound {sound.gameObject.name} at volume {sound.volume:0.00}");
		}
		foreach (string url in Application.openedURLs)
		{
			screen.AppendLine("opened " + url);
		}
		// Because both lists are cleared here, each sound or opened URL is reported by one show
		// only.
		AudioSource.played.Clear();
		Application.openedURLs.Clear();
		return screen.ToString();
	}

	//棋盘的8行，第8行在上；每格是所在的棋子与是否点亮
	public string[] BoardRows()
	{
		string[,] piece = new string[8, 8];
		bool[,] lit = new bool[8, 8];
		for (int i = 0; i < board.transform.childCount; i++)
		{
			Transform cell = board.transform.GetChild(i);
			// Local position maps to an index: -2.24 gives 0, 0.32 gives 4 and 2.24 gives 7, and
			// results outside 0 to 7 are skipped.
			int x = Mathf.RoundToInt((cell.localPosition.x + 2.24f) / 0.64f);
			int y = Mathf.RoundToInt((cell.localPosition.y + 2.24f) / 0.64f);
			if (x >= 0 && x < 8 && y >= 0 && y < 8)
			{
				// Instantiate appends (Clone), which is stripped here so that cells read R2, B0 or
				// shineCell; a later piece in the same cell overwrites an earlier one.
				string name = cell.gameObject.name.Replace("(Clone)", "");
				if (name == "shineCell")
				{
					lit[x, y] = true;
				}
				else
				{
					piece[x, y] = name;
				}
			}
		}
		string[] rows = new string[9];
		for (int y = 0; y < 8; y++)
		{
			StringBuilder row = new StringBuilder((y + 1).ToString());
			for (int x = 0; x < 8; x++)
			{
				// Each cell is four characters wide: lit cells appear in brackets, as [R1] or [
				// ], and unlit empty cells appear as .. between spaces.
				row.Append(lit[x, y] ? "[" + (piece[x, y] ?? "  ") + "]" : " " + (piece[x, y] ?? "..") + " ");
			}
			// Row 8 lands at index 0, so it prints first; index 8 holds the column numbers.
			rows[7 - y] = row.ToString();
		}
		rows[8] = "   1   2   3   4   5   6   7   8";
		return rows;
	}
}
