/*
 * Shows exactly one social icon and its border, chosen by type, starting with FB.
 */
using UnityEngine;

public class BrapsSocialIconMgrScript : MonoBehaviour {
    public Transform[] iconArray;
    public Transform[] activeBorderArray;

    // Use this for initialization
    void Start()
    {
        ShowIcon("FB");
    }

    /// <summary>
    /// iconArray and activeBorderArray are parallel, and both need an entry at index.
    /// </summary>
    void Icon(int index)
    {
        for (int i = 0; i < iconArray.Length; i++)
        {
            iconArray[i].gameObject.SetActive(false);
            activeBorderArray[i].gameObject.SetActive(false);
        }

        iconArray[index].gameObject.SetActive(true);
        activeBorderArray[index].gameObject.SetActive(true);
    }

    /// <summary>
    /// FB, TW, MAIL and OTHER map to indices 0 to 3; any other string changes nothing.
    /// </summary>
    public void ShowIcon(string type)
    {
        if (type == "FB")
            Icon(0);

        if (type == "TW")
            Icon(1);

        if (type == "MAIL")
            Icon(2);

        if (type == "OTHER")
            Icon(3);
    }
}
