/*
 * When the checkbox is checked, sends this object's tag to the player root as
 * TriggerChangeBikeModel; unchecking is only logged.
 */
using UnityEngine;

public class DalroraBikeSelectCheckboxScript : MonoBehaviour {

    public Transform playerRootTxf;

    public void NotifyCheckboxChange (bool value) {
        Debug.Log(this.name + " NotifyCheckboxChange:" + value);

        if (value) {
            playerRootTxf.SendMessage("TriggerChangeBikeModel", this.tag);
        }
    }
}
