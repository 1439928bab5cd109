/*
 * Holds sound settings and one start-request flag per sound. Play raises the flag for a 1-based id
 * from 1 to 8 and ignores any other id.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSound {
    /*Sound Index*/
    public const int soundCount = 8;
    public static List<string> soundLibName = new List<string>();
    public static int currentLibId = 1;
    
    /*Sound Status*/
    public static int volume = 70;
    public static bool soundChanged = false;
    public static bool[] isSoundStart = new bool[soundCount];

    public static void Play(int id)
    {
        if (id >= 1 && id <= isSoundStart.Length)
        {
            isSoundStart[id - 1] = true;
        }
    }

    public static void Init()
    {
        
    }

}
