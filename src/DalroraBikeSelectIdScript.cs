/*
 * Resets the object's local scale to 1 on Start and on each enable.
 */
using UnityEngine;

public class DalroraBikeSelectIdScript : MonoBehaviour {
    public int BIKE_ID;
    Vector3 scale = new Vector3(1, 1, 1);
    void Start () {
        transform.localScale = scale;
    }

    void OnEnable() {
        this.transform.localScale = scale;
    }

    public void ShowBorder() {
    }
}
