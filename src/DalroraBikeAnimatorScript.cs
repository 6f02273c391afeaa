/*
 * Holds a bike model's starting placement and switches its colliders. Colliders are turned off on
 * enable, reset, play and revive, and back on at game end. A flag set by SetDirectPlayAfterReset
 * makes the next InitPosition and ResetGame skip their work, and that ResetGame call clears the
 * flag.
 */
using UnityEngine;

public class DalroraBikeAnimatorScript : MonoBehaviour {

    Animator myAnim;
    public int BikeState;
    Vector3 initPos;
    Quaternion initRot;
    Transform myParentTxf;
    public bool directPlayAfterReset = false;
    public Transform bikeModelTxf;
    public Transform frontWheelTxf;
    public Transform rearWheelTxf;
    Component[] meshColliderComponentArr;

	void OnEnable () {
        // Position, rotation and parent are captured again on every enable; InitPosition restores
        // these.
        initPos = transform.position;
        initRot = transform.rotation;
        myParentTxf = transform.parent;
        directPlayAfterReset = false;
        // Collects every Collider under the bike model, not only mesh colliders; EnableColliders
        // depends on this array.
        meshColliderComponentArr = bikeModelTxf.GetComponentsInChildren<Collider>();
        EnableColliders(false);

    }

    public void EnableColliders(bool enableFlag) {
        foreach (Component comp in meshColliderComponentArr) {
            ((Collider)comp).enabled = enableFlag;
        }
    }

    /// <summary>
    /// Spins each wheel that is set by speed degrees around its local X axis on each call.
    /// </summary>
    public void RotateWheels(float speed) {
        if (frontWheelTxf != null) {
            frontWheelTxf.Rotate(speed, 0, 0);
        }
        if (rearWheelTxf != null) {
            rearWheelTxf.Rotate(speed, 0, 0);
        }
    }

	public void SetDirectPlayAfterReset() {
        directPlayAfterReset = true;
    }

	public void InitPosition() {
        if (directPlayAfterReset) {
            return;
        }
        this.transform.position = initPos;
        transform.rotation = initRot;
        transform.parent = myParentTxf;
    }

    public void RevivePlayer() {
        EnableColliders( false );
    }

    public void EndGame() {
        EnableColliders(true);
    }

    public void ResetGame() {
        // The flag is used once: this reset leaves the colliders as they are and clears it.
        if (directPlayAfterReset) {
            this.directPlayAfterReset = false;
            return;
        }
        EnableColliders(false);
    }

    public void PlayGame() {
        EnableColliders(false);

    }

    public void FrontCollision(string side) {
    }
}
