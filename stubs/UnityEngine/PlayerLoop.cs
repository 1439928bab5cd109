// Stand-in for the Unity engine: the player loop, driven by the host one frame at a time.
// As Unity does, each live script gets Awake, then Start once before its first Update, then Update and OnGUI every frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float frameTime = 0.02f;

		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = frameTime;
			Time.time += frameTime;
			List<MonoBehaviour> scripts = GameObject.live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts.Where(s => !s.awoken))
			{
				script.awoken = true;
				Call(script, "Awake");
			}
			foreach (MonoBehaviour script in scripts.Where(s => s.enabled && !s.started))
			{
				script.started = true;
				Call(script, "Start");
			}
			foreach (MonoBehaviour script in scripts.Where(s => s.enabled))
			{
				Call(script, "Update");
			}
			GUI.drawn.Clear();
			foreach (MonoBehaviour script in scripts.Where(s => s.enabled))
			{
				Call(script, "OnGUI");
			}
			Input.Clear();
		}

		// 运行若干帧，直到过了seconds秒的游戏时间
		public static void Wait(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end)
			{
				Frame();
			}
		}

		// 卸载场景：不再有存活的对象，记录清空
		public static void Unload()
		{
			GameObject.live.Clear();
			Input.Clear();
			GUI.drawn.Clear();
			AudioSource.played.Clear();
			Application.openedURLs.Clear();
			Application.quitRequested = false;
		}

		static void Call(MonoBehaviour script, string method)
		{
			MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try
			{
				info?.Invoke(script, null);
			}
			catch (TargetInvocationException e)
			{
				//和Unity一样：报告异常，其他脚本照常运行
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
