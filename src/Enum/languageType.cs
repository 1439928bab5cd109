/*
 * Languages offered; chinese is zero, so it is the default.
 */
using UnityEngine;

public enum languageType{
	chinese = 0,
	english,	
}
