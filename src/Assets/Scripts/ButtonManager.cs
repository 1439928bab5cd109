/*
 * Button callbacks that mostly set static fields in GameStatus and GameSound, which other scripts
 * poll each frame. Help navigation saves and restores the scene state, and the volume buttons move
 * in steps of 5 between 5 and 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	/*system functions*/
	
	public void StartLocalPVP()
	{
		GameStatus.readyToStartStageType = 1;
	}
	public void StartLocalPVE()
	{
		GameStatus.readyToStartStageType = 2;
	}
	public void QuitApp()
	{
		Application.Quit();
	}
	
	public void OpenQQGroup(int id)
	{
		switch (id)
		{
		case 1:
			// Any id outside 1 to 5 matches no case and opens nothing.
			Application.OpenURL("https://community.example/group/1");
			break;
		case 2:
			Application.OpenURL("https://community.example/group/2");
			break;
		case 3:
			Application.OpenURL("https://community.example/group/3");
			break;
		case 4:
			Application.OpenURL("https://community.example/group/4");
			break;
		case 5:
			Application.OpenURL("https://community.example/group/5");
			break;
		}
	}
	public void OpenWeChatSite()
	{
		Application.OpenURL("https://news.example/profile");
	}
	
	public void PlusVolume()
	{
		if (GameSound.volume<100)
		{
			// Example: 98 plus 5 gives 103, which is clamped to 100. Each change then plays a
			// random clip index from 2 to 10, since the integer Random.Range excludes its maximum.
			GameSound.volume += 5;
			if (GameSound.volume>100)
			{
				GameSound.volume = 100;
			}
			GameSound.soundChanged = true;
			GameSound.Play(Random.Range(1,10)+1);
		}
	}
	public void MinusVolume()
	{
		if (GameSound.volume>5)
		{
			GameSound.volume -= 5;
			if (GameSound.volume<5)
			{
				GameSound.volume = 5;
			}
			GameSound.soundChanged = true;
			GameSound.Play(Random.Range(1,10)+1);
		}
	}
	
	public void ReturnFromPlayingOrGameoverToTitle()
	{
		GameStatus.readyToReturnTitle = true;
	}
	
	public void ExitHelp()
	{
		GameStatus.currentSceneState = GameStatus.previousSceneState;
	}
	public void GotoHelp()
	{
		// This must run before the next line, or the help state itself would be saved and ExitHelp
		// could not return.
		GameStatus.previousSceneState = GameStatus.currentSceneState;
		GameStatus.currentSceneState = SceneState.help;
		
	}
	public void ChangeHelpPage(int i)
	{
		// The page wraps around. With helpPageCount 2, page 2 plus 1 gives 3 and becomes 1, and
		// page 1 minus 1 gives 0 and becomes 2.
		GameStatus.pageOfHelp += i;
		if (GameStatus.pageOfHelp<1)
		{
			GameStatus.pageOfHelp = GameStatus.helpPageCount;
		}
		if (GameStatus.pageOfHelp>GameStatus.helpPageCount)
		{
			GameStatus.pageOfHelp = 1;
		}
	}
}
