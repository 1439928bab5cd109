/*
 * Sets the game up for each test and reads it back. Start restores the static fields, platform, a
 * fresh prefs file, an optional slot and an empty scene, in that order. The extension methods turn
 * cell coordinates into clicks and read cells from the text board. Keep and Arm edit a BoardStatus
 * directly, and Log captures standard output.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using UnityEngine;

//测试的宿主：每个测试都从新场景开始，游戏的静态状态重新初始化，存档放在新的临时文件里
static class Play
{
	public static Scene Start(string slot = null, OperatingSystemFamily os = OperatingSystemFamily.Linux)
	{
		//重新运行静态构造函数，让游戏的静态字段回到初始值
		foreach (Type type in new[] { typeof(GameStatus), typeof(GameSlot), typeof(GameSound) })
		{
			// A DynamicMethod with skipVisibility calls the type initializer directly, which
			// re-runs every static field initializer.
			DynamicMethod init = new DynamicMethod("Init" + type.Name, null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = init.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			init.Invoke(null, null);
		}
		SystemInfo.operatingSystemFamily = os;
		// A new temp file per Start keeps saved prefs from leaking between tests. The slot is
		// seeded before the Scene is built, so start-up loads it.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		if (slot != null)
		{
			PlayerPrefs.SetString("_slot", slot);
		}
		PlayerLoop.Unload();
		return new Scene();
	}

	//点击格子(x,y)的中心
	public static void Click(this Scene scene, int x, int y) => scene.Do($"click {46 + (x - 1) * 64} {256 + (y - 1) * 64}");

	public static void Move(this Scene scene, int x1, int y1, int x2, int y2)
	{
		scene.Click(x1, y1);
		scene.Click(x2, y2);
	}

	//格子(x,y)的显示，如" R0 "、"[R0]"、"[  ]"、" .. "
	public static string Cell(this Scene scene, int x, int y) => scene.BoardRows()[8 - y].Substring(1 + (x - 1) * 4, 4);

	/// <summary>
	/// Counts non-overlapping occurrences by how much shorter each row gets once they are removed:
	/// "R0" twice shortens a row by 4, giving 2.
	/// </summary>
	public static int Count(this Scene scene, string piece) => scene.BoardRows().Sum(row => (row.Length - row.Replace(piece, "").Length) / piece.Length);

	//一方只留下给定格子上的棋子
	public static void Keep(BoardStatus b, int party, params (int x, int y)[] cells)
	{
		for (int x = 1; x <= 8; x++)
		{
			for (int y = 1; y <= 8; y++)
			{
				// Zeroes both the per-piece lists and the per-cell matrices so the two views
				// agree. With no cells given, the whole party is removed.
				if (b.partyMatrix[x - 1, y - 1] == party && !cells.Contains((x, y)))
				{
					int id = b.idMatrix[x - 1, y - 1];
					b.posXList[party - 1, id - 1] = 0;
					b.posYList[party - 1, id - 1] = 0;
					b.partyMatrix[x - 1, y - 1] = 0;
					b.idMatrix[x - 1, y - 1] = 0;
				}
			}
		}
	}

	//给格子(x,y)上的棋子武器等级lv
	public static void Arm(BoardStatus b, int x, int y, int lv)
	{
		b.lvMatrix[x - 1, y - 1] = lv;
		// A piece must stand on the cell, since its party and id pick the list slot.
		b.lvList[b.partyMatrix[x - 1, y - 1] - 1, b.idMatrix[x - 1, y - 1] - 1] = lv;
	}

	//标准输出上的日志
	public static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
