using UnityEngine;

public class LoadManager : MonoBehaviour {

    // Use this for initialization
    void Start () {

        //screen resize
        if (SystemInfo.operatingSystemFamily == OperatingSystemFamily.Other)
        {
            Screen.SetResolution(540, 960, true);
        }
        else
        {
            Screen.SetResolution(540, 960, false);
        }

        GameSlot.LoadGame();
		GameStatus.InitGameDatas();
	}
	
    // Update is called once per frame
    void Update () {
        
        GameStatus.CheckGameInitComplete();

    }

}
