/*
 * Stores and restores the single save slot in PlayerPrefs under one key, as an XML string that
 * SlotData produces and parses. LoadGame logs when the key is missing, empty or fails to parse. It
 * marks the load as attempted in every case, so startup can continue without a save.
 */
using UnityEngine;

public class GameSlot
{
    /*Option Data*/
	public static int currentChessThemeId = 1;
	
    /*Slot Record Data*/
    public static SlotData slot = new SlotData();

    public static void SaveGame()
    {
        PlayerPrefs.SetString("_slot", slot.GameSlotXMLString);
        
    }

    public static void LoadGame()
    {
        if (PlayerPrefs.HasKey("_slot"))
        {
            if (PlayerPrefs.GetString("_slot") != "")
            {
                slot.LoadFromXMLString(PlayerPrefs.GetString("_slot"));
                if (slot.errorId >0)
                {
                    Debug.Log("wrong format in slot ");
                }
            }
            else
            {
                Debug.Log("not exist slot ");
            }
           
        }
        else
        {
            Debug.Log("not exist slot ");
        }
        GameStatus.hasLoadGameSlot = true;
    }
}
