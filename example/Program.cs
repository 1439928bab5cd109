// 宿主程序：搭好场景，从标准输入读命令（一行一个）驱动游戏，直到输入结束或游戏退出
using System;
using UnityEngine;

Scene scene = new Scene();
string line;
// Stops reading once a command has made the game request quit.
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
	Console.Write(scene.Do(line));
}
Console.WriteLine(Application.quitRequested ? "the game quit" : "end of input");
