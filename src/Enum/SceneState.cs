/*
 * Scene states; loading is zero, so new fields start in loading.
 */
using UnityEngine;

public enum SceneState{
	loading = 0,
	title = 1,
	playing,
	gameover,
	help,
}
