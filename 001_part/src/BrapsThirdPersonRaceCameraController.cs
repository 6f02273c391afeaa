using UnityEngine;

/// <summary>
/// Has no behaviour yet; adding it to a camera changes nothing.
/// </summary>
public class BrapsThirdPersonRaceCameraController : MonoBehaviour {

}
