/*
 * Holds two inspector-assigned transforms; enabling it runs no code.
 */
using UnityEngine;

public class BrapsSaveMePlatformUiScript : MonoBehaviour {

    public Transform saveMeGemTxf;
    public Transform freeTxf;

    void OnEnable()
    {
    }
}
