/*
 * Sets one shop item's price label and its buy or owned state when the item's GameObject is
 * enabled, choosing the item by the GameObject's tag. OnEnable calls UpdatePrice, which finds the
 * AssetManagerRunScript through GameSystemScript the first time and then keeps that Transform.
 * Each tag case copies a price string from the asset manager into the label. Items that can be
 * owned also ask the asset manager whether they are owned, and then swap the buy button for the
 * owned label. The isPurchased field carries ownership from the switch to the price-hiding step at
 * its end. It also keeps its value between calls.
 */
using UnityEngine;
using JsonFx.Json;

public class Dalrora_IAP_Items_Price_Update_Script : MonoBehaviour {
	
	/// <summary>
	/// Must be assigned and must carry a GameSystemScript. UpdatePrice reads it without a null
	/// check the first time it runs.
	/// </summary>
	public UnityEngine.Transform gameSystemTxf;
	/// <summary>
	/// Required. Every tag case that has an asset manager writes to its text, and purchased items
	/// hide its GameObject.
	/// </summary>
	public UILabel itemPrice = null;
	
	/// <summary>
	/// Filled in lazily by the first UpdatePrice call and reused after that. It is never refreshed,
	/// so it keeps pointing at the first asset manager found.
	/// </summary>
	private UnityEngine.Transform assetMgrTxf;
	/// <summary>
	/// Required for every ownership case: it is used without a null check in both branches.
	/// </summary>
	public Transform buyButtonTxf;
	/// <summary>
	/// Optional. Each use is guarded by a null check, so an item with no owned label still toggles
	/// its buy button.
	/// </summary>
	public Transform purchasedLabelTxf;
	
	bool debug = false;
	
	private float time = 0f;
	/// <summary>
	/// An instance field, not a local. Its value survives between UpdatePrice calls and between
	/// enables, and the final price-hiding check reads whatever value it holds.
	/// </summary>
	private bool isPurchased = false;
	
	void Start () {
	}
	
	/// <summary>
	/// Unity calls this each time the item becomes active. Reopening the shop therefore refreshes
	/// the price and ownership state.
	/// </summary>
	void OnEnable() {
		time = 2f;
		UpdatePrice();
	}
	
	/// <summary>
	/// Picks the case by exact tag match. A tag that matches no case changes no label or button,
	/// but the final isPurchased check still runs with the value left from earlier.
	/// </summary>
	void UpdatePrice() {
		if(debug) Debug.Log ("Updating Price.." + transform.tag);
		// The lookup is done only while the cache is empty. Later calls skip GameSystemScript
		// entirely.
		if(assetMgrTxf == null) {
			assetMgrTxf = gameSystemTxf.GetComponent<GameSystemScript>().GetAssetMgrTxf();
		}
		switch (transform.tag) {
			case "iap_item_coin_doubler" : 
				if(debug) Debug.Log ("IAP_ITEM Update Price for coin_doubler: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_COIN_DOUBLER);
				// Uses Unity's implicit bool test, which is false for a null or destroyed
				// Transform. In that case the item's label and buttons stay as they were.
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_COIN_DOUBLER;
					// Ownership is read before the label and button are set, so an owned item
					// shows as owned in the same call.
					isPurchased = AssetManagerRunScript.IsCoinDoublerStatic();
					// Works the same as UpdateBuyStatus, except that the price label is hidden
					// later, by the check after the switch.
					if(isPurchased == false) {
						if (purchasedLabelTxf != null) {
							NGUITools.SetActive(purchasedLabelTxf.gameObject, false); //disable the label
						}
						NGUITools.SetActive(buyButtonTxf.gameObject, true); //enable the buy button 
					} else {
						if (purchasedLabelTxf != null) {
							NGUITools.SetActive(purchasedLabelTxf.gameObject, true); //enable the label
						}
						NGUITools.SetActive(buyButtonTxf.gameObject, false); //disable the buy button 
					}
				}
				break;
			case "iap_item_pro" : 
				if(debug) Debug.Log ("IAP_ITEM Update Price for Pro: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_PRO);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_PRO;
					// Unlike the coin doubler, which asks a static method, pro ownership is read
					// from the asset manager instance.
					isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsPro();
					if(isPurchased == false) {
						if (purchasedLabelTxf != null) {
							NGUITools.SetActive(purchasedLabelTxf.gameObject, false); //disable the label
						}
						NGUITools.SetActive(buyButtonTxf.gameObject, true); //enable the buy button 
					} else {
						if (purchasedLabelTxf != null) {
							NGUITools.SetActive(purchasedLabelTxf.gameObject, true); //enable the label
						}
						NGUITools.SetActive(buyButtonTxf.gameObject, false); //disable the buy button 
					}
				} 
				break;
			// Heart packs set only the price. They leave isPurchased as the last owned-item check
			// set it on this component.
			case "hearts_150" :
				if(debug) Debug.Log (name + " " + transform.tag + " IAP_ITEM Update Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_150_HEARTS);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_150_HEARTS;
				}			
				break;
			case "hearts_500" :
				if(debug) Debug.Log (name + " " + transform.tag + " IAP_ITEM Update Price :" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_500_HEARTS);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_500_HEARTS;
				}			
				break;
			case "hearts_1500" :
				if(debug) Debug.Log (name + " " + transform.tag + " IAP_ITEM Update Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_1500_HEARTS);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_1500_HEARTS;
				}
				break;
			// Coin packs and the combined bundle below only set the price, with no ownership
			// check.
			case "iap_item_5k_coins" : 
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_COIN_DOUBLER);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_5_000_COINS;
				}
				break;
			case "iap_item_50k_coins" :
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_COIN_DOUBLER);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_50_000_COINS;
				}
				break;
			case "iap_item_150k_coins" :
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_COIN_DOUBLER);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_150_000_COINS;
				}
				break;
			case "iap_item_500k_coins" :
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_COIN_DOUBLER);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_500_000_COINS;
				}
				break;
			case "iap_item_5k_coin_150_hearts" :
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_COIN_DOUBLER);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_COUNTS_FIVE_K_COINS_150_HEARTS;
				}
				break;
			case "iap_item_level_3" : 
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_MOTO_THRILLZ_LEVEL3);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_MOTO_THRILLZ_LEVEL3;
					// Level ownership is looked up by a product identifier string through
					// IsLevelEnabled. The result is reassigned on every call, so this case can
					// move from owned back to not owned.
					string productIdentifier = "com.jalvavanapps.motothrillz.level3";
					isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsLevelEnabled( productIdentifier );
					if(isPurchased == false) {
						if (purchasedLabelTxf != null) {
							NGUITools.SetActive(purchasedLabelTxf.gameObject, false); //disable the label
						}
						NGUITools.SetActive(buyButtonTxf.gameObject, true); //enable the buy button 
					} else {
						if (purchasedLabelTxf != null) {
							NGUITools.SetActive(purchasedLabelTxf.gameObject, true); //enable the label
						}
						NGUITools.SetActive(buyButtonTxf.gameObject, false); //disable the buy button 
					}
				}
				break;
			case "iap_item_level_4" : 
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_MOTO_THRILLZ_LEVEL4);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_MOTO_THRILLZ_LEVEL4;
					string productIdentifier = "com.jalvavanapps.motothrillz.level4";
					isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsLevelEnabled( productIdentifier );
					if(isPurchased == false) {
						if (purchasedLabelTxf != null) {
							NGUITools.SetActive(purchasedLabelTxf.gameObject, false); //disable the label
						}
						NGUITools.SetActive(buyButtonTxf.gameObject, true); //enable the buy button 
					} else {
						if (purchasedLabelTxf != null) {
							NGUITools.SetActive(purchasedLabelTxf.gameObject, true); //enable the label
						}
						NGUITools.SetActive(buyButtonTxf.gameObject, false); //disable the buy button 
					}
				}
				break;
			case "iap_item_level_5" : 
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_MOTO_THRILLZ_LEVEL5);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_MOTO_THRILLZ_LEVEL5;
					string productIdentifier = "com.jalvavanapps.motothrillz.level5";
					isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsLevelEnabled( productIdentifier );
					if(isPurchased == false) {
						if (purchasedLabelTxf != null) {
							NGUITools.SetActive(purchasedLabelTxf.gameObject, false); //disable the label
						}
						NGUITools.SetActive(buyButtonTxf.gameObject, true); //enable the buy button 
					} else {
						if (purchasedLabelTxf != null) {
							NGUITools.SetActive(purchasedLabelTxf.gameObject, true); //enable the label
						}
						NGUITools.SetActive(buyButtonTxf.gameObject, false); //disable the buy button 
					}
				}
				break;
			// Matches the tag but changes nothing. No price is set and no buttons are toggled.
			case "iap_item_player_00" : 
				break;
			case "iap_item_player_01" : 
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_JACK);
				// The ownership lookup below runs only while isPurchased is false. For example, a
				// bike_01 item found owned on one enable keeps isPurchased true, so on every later
				// enable the lookup is skipped and it still shows as owned.
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_JACK;
					// Like the level, pro and doubler cases, the rider and bike cases check
					// ownership first and then apply it through UpdateBuyStatus. This way the
					// label and button match ownership in the same call.
					if(isPurchased == false) {
						string productIdentifier = "com.jalvavanapps.motothrillz.biker_jack";
						isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsPlayerEnabled( productIdentifier );
					}
					// Applies the ownership result, including hiding the price when the item is
					// owned.
					UpdateBuyStatus(isPurchased);
				}
				break;
			case "iap_item_player_02" : 
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_JANE);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_JANE;
					if(isPurchased == false) {
						string productIdentifier = "com.jalvavanapps.motothrillz.biker_maria";
						isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsPlayerEnabled( productIdentifier );
					}
					UpdateBuyStatus(isPurchased);
				}
				break;
			case "iap_item_player_03" : 
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_JILL);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_JILL;
					if(isPurchased == false) {
						string productIdentifier = "com.jalvavanapps.motothrillz.biker_lily";
						isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsPlayerEnabled( productIdentifier );
					}
					UpdateBuyStatus(isPurchased);
				}
				break;
			// Tags in this case and the bike cases have no item prefix. The GameObject's tag must
			// equal the string exactly.
			case "player_04" : 
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_04);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_04;
					if(isPurchased == false) {
						string productIdentifier = "com.jalvavanapps.motothrillz.biker_john";
						isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsPlayerEnabled( productIdentifier );
					}
					UpdateBuyStatus(isPurchased);
				}
				break;
			case "bike_01" :
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_01);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_01;
					if(isPurchased == false) {
						// Bikes are checked through IsPlayerEnabled using a local identifier
						// string, not through a separate bike lookup.
						string productIdentifier = "LOCAL_MOTO_THRILLZ_SUPER_BIKE_01";
						isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsPlayerEnabled( productIdentifier );
					}
					UpdateBuyStatus(isPurchased);
				}
				break;
			case "bike_02" :
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_02);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_02;
					if(isPurchased == false) {
						string productIdentifier = "LOCAL_MOTO_THRILLZ_SUPER_BIKE_02";
						isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsPlayerEnabled( productIdentifier );
					}
					UpdateBuyStatus(isPurchased);
				}
				break;
			case "bike_03" :
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_03);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_03;
					if(isPurchased == false) {
						string productIdentifier = "LOCAL_MOTO_THRILLZ_SUPER_BIKE_03";
						isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsPlayerEnabled( productIdentifier );
					}
					UpdateBuyStatus(isPurchased);
				}
				break;
			case "bike_04" :
				if(debug) Debug.Log ("IAP_ITEM Update Price for: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_04);
				if(assetMgrTxf) {
					itemPrice.text = assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_04;
					if(isPurchased == false) {
						string productIdentifier = "LOCAL_MOTO_THRILLZ_SUPER_BIKE_04";
						isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsPlayerEnabled( productIdentifier );
					}
					UpdateBuyStatus(isPurchased);
				}
				break;
		}
		// This runs after the switch so that an owned item's price is hidden in the same call.
		if(isPurchased == true) {
			// Neither method in this class ever re-activates the price label. Once it is hidden,
			// it stays hidden on this object unless something else shows it.
			NGUITools.SetActive(itemPrice.gameObject, false); //disable the price
		}
	}
	
	/// <summary>
	/// Shows either the buy button or the owned label, never both. Owned items also hide the price
	/// here.
	/// </summary>
	void UpdateBuyStatus(bool bIsPurchased) {
		if(bIsPurchased == false) {
			if (purchasedLabelTxf != null) {
				NGUITools.SetActive(purchasedLabelTxf.gameObject, false); //disable the label
			}
			NGUITools.SetActive(buyButtonTxf.gameObject, true); //enable the buy button 
		} else {
			// The rider and bike cases hide the price here, before the check after the switch.
			// That check then hides it again at no cost.
			NGUITools.SetActive(itemPrice.gameObject, false); //disable the price
			if (purchasedLabelTxf != null) {
				NGUITools.SetActive(purchasedLabelTxf.gameObject, true); //enable the label
			}
			NGUITools.SetActive(buyButtonTxf.gameObject, false); //disable the buy button 
		}
	}
}
