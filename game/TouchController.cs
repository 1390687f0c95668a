/*
 * Defines two enums, one of three axes and one of seven control states.
 */
using UnityEngine;

public enum ConstraintAxis
{
	X,
	Y,
	Z,
}

public enum ControlState
{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers,
}
