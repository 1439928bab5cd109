/*
 * Game mode choices; none is zero, so it is the default.
 */
using UnityEngine;

public enum GameType{
	none = 0,
	LocalPVP = 1,
	LocalPVE = 2,
}
