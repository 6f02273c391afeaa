/*
 * Declares serializable enumerations whose members have explicit values counting up from zero, so
 * stored or cast integers map to fixed members.
 */
using UnityEngine;
using System;

[Serializable]
public enum AircraftOption
{
	Aircraft1 = 0,
	Aircraft2 = 1,
	Aircraft3 = 2,
	Aircraft4 = 3
}

[Serializable]
public enum AspectRatioExtended
{
	/// <summary>
	/// Zero is the default of any unset field of this type, so such a field reads as NAN.
	/// </summary>
	NAN = 0,
	iPhone = 1,
	iPad = 2
}

[Serializable]
public enum CameraOption
{
	Camera1Standart = 0,
	Camera2Action = 1
}

[Serializable]
public enum ConstraintAxis
{
	X = 0,
	Y = 1,
	Z = 2
}

[Serializable]
public enum ControlState
{
	/// <summary>
	/// Being zero, this is the state a freshly created ControlState value holds.
	/// </summary>
	WaitingForFirstTouch = 0,
	WaitingForSecondTouch = 1,
	MovingCharacter = 2,
	WaitingForMovement = 3,
	ZoomingCamera = 4,
	RotatingCamera = 5,
	WaitingForNoFingers = 6
}

[Serializable]
public enum ScaleModeExtended
{
	NAN = 0,
	ScaleToFit = 1,
	ScaleToFill = 2
}

[Serializable]
public enum UnityInputType
{
	/// <summary>
	/// As the zero member, this is what an unset input type reads as.
	/// </summary>
	UnityInputTypeNAN = 0,
	UnityInputTypePauseGame = 1,
	UnityInputTypeResumeGame = 2,
	UnityInputTypePauseOrResumeGame = 3,
	UnityInputTypeRestartGame = 4,
	UnityInputTypeNeedCalibration = 5,
	UnityInputTypeUseWeaponBonus = 6,
	UnityInputTypeUseTimeBonus = 7,
	UnityInputTypeUseShieldBonus = 8,
	UnityInputTypeOpenMainMenu = 9,
	UnityInputTypeTurnStartAircraft = 10,
	UnityInputTypeTurnEndAircraft = 11,
	UnityInputTypeChangeCamera = 12
}
