/*
 * Registers a callback with the NGUI centering grid that logs the item centered on the grid.
 */
using UnityEngine;

public class DalroraBikeSelectScript : MonoBehaviour {

    public UICenterOnChild myGrid;
    public Transform transformHandleMgrTxf;
    public int currentSelectBikeIndex;

    public void knowWhatIsCentered(GameObject _centeredItem) {
        Debug.Log(this.name + " knowWhatIsCentered(): Name:" + _centeredItem.name);
    }

    void Start () {
        // This replaces any handler already set on onCenter.
        myGrid.onCenter = knowWhatIsCentered;
    }
}
