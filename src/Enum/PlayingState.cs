/*
 * States used during play; none is zero, so it is the default.
 */
using UnityEngine;

public enum PlayingState{
	none = 0,
	choosed,
	AIThinking,
	askForDraw,
}
