/*
 * While no game is playing, checks the store manager every 1.5 seconds, and once its product list
 * is ready, broadcasts UpdatePrice to every assigned window so each can refresh its prices.
 */
using UnityEngine;

public class BrapsIapItemsStatusUpdater : MonoBehaviour {
    public Transform[] windowArrForPriceUpdate;
	public Transform gameSystemTxf;
	private Transform iapStoreKitMgrTxf;
	private	bool isPlaying;
	private float myTime;
	// Use this for initialization
	void Start () {
		isPlaying = false;
	}
	
	void ReviveGame() {
	  
	}
	
	void PlayGame() {
		isPlaying = true;
	}

	void ResetGame() {
		isPlaying = false;
	}

	void EndGame() {
		isPlaying = false;
	}

	void FinishGame() {
		isPlaying = false;
	}
	
	void FixedUpdate () {
	  if(isPlaying == true) {
		return;
	  }
	  
	  // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so this counts
	  // physics-step time, and it keeps counting while the store manager is still missing.
	  myTime += Time.deltaTime;
	  
	  if(iapStoreKitMgrTxf == null) {
		iapStoreKitMgrTxf = gameSystemTxf.GetComponent<GameSystemScript>().GetIapStoreMgr();
	  }
	  
	  if(iapStoreKitMgrTxf == null) {
		return;
	  }

      if(myTime >1.5f) {
		myTime =0f;
	    if(iapStoreKitMgrTxf.GetComponent<BrapsIapManagerScript>().IsProductListReady() == true) {
          TriggerNotifyPriceUpdate();
        }
      }
	}
	
	public void TriggerNotifyPriceUpdate() {
	  for(int i=0; i<windowArrForPriceUpdate.Length; i++) {
			if(windowArrForPriceUpdate[i] != null) {
		  windowArrForPriceUpdate[i].BroadcastMessage("UpdatePrice", SendMessageOptions.DontRequireReceiver);
			}
	  }
	}
}
