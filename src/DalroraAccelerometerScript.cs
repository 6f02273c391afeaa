using UnityEngine;

/// <summary>
/// The accelerometer component the player's collision detector refers to; the tilt itself is read
/// by DalroraMotorCycleEngineScript.
/// </summary>
public class DalroraAccelerometerScript : MonoBehaviour {
}
