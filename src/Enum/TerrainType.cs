/*
 * Two terrain kinds; normal is zero, so it is the default.
 */
using UnityEngine;


public enum TerrainType{
	normal = 0,
	blank = 1,
}
