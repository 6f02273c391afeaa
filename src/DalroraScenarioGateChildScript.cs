/*
 * Shows or hides a gate by moving the gate, its children and its separate entry and exit markers
 * to either the Default layer or the invisible layer.
 */
using UnityEngine;
public class DalroraScenarioGateChildScript : MonoBehaviour {

    public Transform myParentTxf;
    public Transform entryTxf;
    public Transform exitTxf;
    

    private void InitializeParent()
    {
        transform.parent = myParentTxf;
    }

    private void ChangeLayer(string layerName)
    {
        int layerID = LayerMask.NameToLayer(layerName);
        gameObject.layer = layerID;

        Transform[] childrenTxfs = transform.GetComponentsInChildren<Transform>();

        foreach(Transform childTxf in childrenTxfs)
           childTxf.gameObject.layer = layerID;  
        
        // Entry and exit are set through their own references, so they change layer even if they
        // sit outside this hierarchy.
        entryTxf.gameObject.layer = layerID;
        exitTxf.gameObject.layer = layerID;      
    }

    public void Show()
    {
        ChangeLayer("Default");
    }
    public void Hide()
    {
        ChangeLayer("invisible");
    }
}
