/*
 * Rebuilds an NGUI grid of friend-profile rows from a list, driven by a state machine in Update.
 * UpdateList stores a non-empty list and sends the machine to INIT. INIT starts a coroutine that
 * destroys every existing row, and DELETE_IN_PROGRESS waits for it to clear startDelete. DELETED
 * then moves to UPDATE_IN_PROGRESS, which adds one row per frame before UPDATED returns to INIT.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GenericScrollListUpdaterScript : MonoBehaviour {
   public UIScrollView friendsScrollView;
   public UIGrid grid;
   public GameObject friendProfilePrefabGO;
   const int STATE_INIT = 0;
   const int STATE_UPDATE_IN_PROGRESS =1;
   const int STATE_UPDATED =2;
   const int STATE_DELETE_IN_PROGRESS =3;
   const int STATE_DELETED =4;
   
   private string TAG;
   
   public List<FacebookMgrScript.PlayerProfileStructType> myList;
   private int index;
   private bool startListUpdate = false;
   private bool startDelete = false;
   private FacebookMgrScript.PlayerProfileStructType myFriendProfile;

   int STATE = STATE_INIT;
	// Use this for initialization
	void Start () {
		TAG = name;
	}
	
	// Update is called once per frame
	void Update () {
		switch(STATE) {
		  case STATE_INIT:
		    if(startListUpdate == true) {
				STATE = STATE_DELETE_IN_PROGRESS;
		    	startDelete = true;
				StartCoroutine(DeleteAllElements());
			}
		  break;
		
		 case STATE_UPDATE_IN_PROGRESS:
		    StartCoroutine(AddEntry(index));
		    index++;
		    // Example: a three-item list starts rows 0, 1 and 2 on three frames; after the third,
		    // index is 3 and the state becomes UPDATED.
		    if(index == myList.Count) {
			  Debug.Log(TAG + "List update Completed..");
			  STATE = STATE_UPDATED;
			}
		 break;
		 
		case STATE_UPDATED:
		  // Flag is cleared only now; an UpdateList call made mid-build has already sent the list
		  // back to INIT, so the rebuild starts over from the deletion.
		  startListUpdate = false;
		  STATE = STATE_INIT;
		break;
		
		case STATE_DELETE_IN_PROGRESS:
		  if(startDelete == false) {
			  STATE = STATE_DELETED;
		  }
		break;
		
		case STATE_DELETED:
		  if(startListUpdate == true) {
		    STATE = STATE_UPDATE_IN_PROGRESS;//for adding friend profile entries back again
		  }
		break;
		
		}
	}
	
	public void UpdateList(List<FacebookMgrScript.PlayerProfileStructType> mList) {
		Debug.Log(TAG + " UpdateList: index=0: ListCount:" + mList.Count);
			// An empty list is ignored, so the grid keeps the rows it already has.
			if(mList.Count == 0) {
			return;
		    }
		startListUpdate = true;
        //Set Stage to update
        myList = mList;
        index = 0;
        STATE = STATE_INIT;
	}
	
	// The Facebook manager tells that its friends list is filled
	public void NotifyFriendsList(Transform fbMgrTxf) {
		fbMgrTxf.GetComponent<FacebookMgrScript>().UpdateUIFriendsList();
	}
	
	IEnumerator AddEntry(int index) {
		Debug.Log(TAG + " Adding elements into list index:" + index);
		grid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        GameObject listItemGO = NGUITools.AddChild(grid.gameObject, friendProfilePrefabGO);
		// The index parameter shadows the field, so each row reads the entry it was started with,
		// even though Update increments the field right after.
		myFriendProfile = myList[index];
	    listItemGO.transform.GetComponent<DalroraFriendProfileInfoScript>().UpdateProfileInfo(myFriendProfile);
	    Debug.Log(TAG + " Adding elements into list done");
        // After a one-frame wait the grid is repositioned and the scroll view reset, so the new
        // row is laid out.
        yield return new WaitForEndOfFrame();
        grid.GetComponent<UIGrid>().Reposition();
        grid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
		Debug.Log(TAG + " Reposition into list done");		
	    yield return new WaitForEndOfFrame();
	}
	
	IEnumerator DeleteAllElements() {
		foreach(Transform txf in grid.transform) {
            GameObject.Destroy(txf.gameObject);
		}
		grid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
		// Unity defers Destroy, so startDelete is cleared only after the frame ends, once the old
		// rows are gone.
		yield return new WaitForEndOfFrame();
		startDelete = false;
	}
	
	public void DeleteUnusedEntry(int index) {
		
	}
}
