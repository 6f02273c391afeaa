/*
 * Copies the inspector's autoPlay flag into the static AUTO_PLAY at Start.
 */
using UnityEngine;

public class DalroraPlayControlMgr : MonoBehaviour
{
    public bool autoPlay = false;
    public static bool AUTO_PLAY = false;
    void Start()
    {
        AUTO_PLAY = autoPlay;
	}
}
