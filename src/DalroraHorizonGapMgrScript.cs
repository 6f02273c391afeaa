/*
 * Shows, hides and reskins a set of planes: SetMaterial gives the material to the MeshRenderer of
 * each direct child of planesTxf, and each child needs one. Update only accumulates elapsed time.
 */
using UnityEngine;

public class DalroraHorizonGapMgrScript : MonoBehaviour {

    public Transform playerTxf;
    public Transform planesTxf;
    float myTime;

	void Start () {
	
	}

    public void SetMaterial(Material mat)
    {
        foreach (Transform child in planesTxf)
        {
            child.GetComponent<MeshRenderer>().material = mat;
        }
    }
    public void HideGap()
    {
        planesTxf.gameObject.SetActive(false);
    }

    public void ShowGap()
    {
        planesTxf.gameObject.SetActive(true);
    }

	// Update is called once per frame
	void Update () {
        myTime += Time.deltaTime;

    }
}
