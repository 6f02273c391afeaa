/*
 * Keeps a set of bike model transforms and attaches the chosen one to a mount point. Any bikes
 * already mounted are moved back under this object and deactivated. The chosen one is then
 * activated and given an identity local transform.
 */
using UnityEngine;

public class DalroraBikeRepositoryMgrScript : MonoBehaviour {

    public Transform[ ] bikeRespositoryArr ;
    void Start() {
        bikeRespositoryArr[0].gameObject.SetActive(true);
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// bikeId must be a valid index into bikeRespositoryArr.
    /// </summary>
    public void ChangeBikeModel (int bikeId, Transform attachPoint) {
        Debug.Log(this.name + " ChangeBikeModel(): BikeID:" + bikeId + " attachPoint:" + attachPoint);

        // Remove attached bikes first
        int childCount = attachPoint.childCount;
        if ( childCount > 0) {
            for (int i = 0; i < childCount; i++) {
                // Index 0 each time, since moving a child out shifts the rest down.
                Transform bikeTxf = attachPoint.GetChild(0);
                bikeTxf.parent = this.transform;
                bikeTxf.gameObject.SetActive(false);
            } // End of for-loop
        } // End of if

        // If the chosen bike was already mounted it was just detached, and here it is mounted
        // again.
        bikeRespositoryArr[bikeId].transform.gameObject.SetActive(true);

        bikeRespositoryArr[bikeId].transform.parent = attachPoint;

        bikeRespositoryArr[bikeId].transform.localPosition = new Vector3(0, 0, 0);
        bikeRespositoryArr[bikeId].transform.localRotation = new Quaternion(0, 0, 0, 1);
        bikeRespositoryArr[bikeId].transform.localScale = new Vector3(1, 1, 1 );


    }
}
