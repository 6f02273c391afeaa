using UnityEngine;

/// <summary>
/// The shop's side of the asset manager (on the asset_mgr object): the price texts that the store's
/// product list gives, and what the paid purchases own. BrapsIapManagerScript records each paid
/// purchase in PlayerPrefs under its product ID; nothing else turns these checks on.
/// </summary>
public class AssetManagerRunScript : MonoBehaviour {
	
	public static string PRODUCT_ID_PRO = "com.jalvavanapps.motothrillz.pro";
	public static string PRODUCT_ID_COIN_DOUBLER = "LOCAL_MOTO_THRILLZ_COIN_DOUBLER";
	
	public string PRICE_PRODUCT_PRO;
	public string PRICE_PRODUCT_COIN_DOUBLER;
	public string PRICE_PRODUCT_150_HEARTS;
	public string PRICE_PRODUCT_500_HEARTS;
	public string PRICE_PRODUCT_1500_HEARTS;
	public string PRICE_PRODUCT_5_000_COINS;
	public string PRICE_PRODUCT_50_000_COINS;
	public string PRICE_PRODUCT_150_000_COINS;
	public string PRICE_PRODUCT_500_000_COINS;
	public string PRICE_PRODUCT_COUNTS_FIVE_K_COINS_150_HEARTS;
	public string PRICE_PRODUCT_MOTO_THRILLZ_LEVEL3;
	public string PRICE_PRODUCT_MOTO_THRILLZ_LEVEL4;
	public string PRICE_PRODUCT_MOTO_THRILLZ_LEVEL5;
	public string PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_JACK;
	public string PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_JANE;
	public string PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_JILL;
	public string PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_04;
	public string PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_01;
	public string PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_02;
	public string PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_03;
	public string PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_04;
	
	/// <summary>
	/// Takes the price text of one product of the store's list; products with no price text here
	/// are skipped.
	/// </summary>
	public void SetPrice(string productId, string price) {
		switch(productId) {
			case "com.jalvavanapps.motothrillz.pro" : PRICE_PRODUCT_PRO = price; break;
			case "LOCAL_MOTO_THRILLZ_COIN_DOUBLER" : PRICE_PRODUCT_COIN_DOUBLER = price; break;
			case "com.jalvavanapps.motothrillz.150hearts" : PRICE_PRODUCT_150_HEARTS = price; break;
			case "com.jalvavanapps.motothrillz.500hearts" : PRICE_PRODUCT_500_HEARTS = price; break;
			case "com.jalvavanapps.motothrillz.1500hearts" : PRICE_PRODUCT_1500_HEARTS = price; break;
			case "com.jalvavanapps.motothrillz.5kcoins" : PRICE_PRODUCT_5_000_COINS = price; break;
			case "com.jalvavanapps.motothrillz.50kcoins" : PRICE_PRODUCT_50_000_COINS = price; break;
			case "com.jalvavanapps.motothrillz.150kcoins" : PRICE_PRODUCT_150_000_COINS = price; break;
			case "com.jalvavanapps.motothrillz.level3" : PRICE_PRODUCT_MOTO_THRILLZ_LEVEL3 = price; break;
			case "com.jalvavanapps.motothrillz.level4" : PRICE_PRODUCT_MOTO_THRILLZ_LEVEL4 = price; break;
			case "com.jalvavanapps.motothrillz.level5" : PRICE_PRODUCT_MOTO_THRILLZ_LEVEL5 = price; break;
			case "com.jalvavanapps.motothrillz.biker_jack" : PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_JACK = price; break;
			case "com.jalvavanapps.motothrillz.biker_maria" : PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_JANE = price; break;
			case "com.jalvavanapps.motothrillz.biker_lily" : PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_JILL = price; break;
			case "com.jalvavanapps.motothrillz.biker_john" : PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKER_04 = price; break;
			case "LOCAL_MOTO_THRILLZ_SUPER_BIKE_01" : PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_01 = price; break;
			case "LOCAL_MOTO_THRILLZ_SUPER_BIKE_02" : PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_02 = price; break;
			case "LOCAL_MOTO_THRILLZ_SUPER_BIKE_03" : PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_03 = price; break;
			case "LOCAL_MOTO_THRILLZ_SUPER_BIKE_04" : PRICE_PRODUCT_ID_MOTO_THRILLZ_BIKE_04 = price; break;
		}
	}
	
	/// <summary>
	/// True once a paid purchase of productId was recorded.
	/// </summary>
	public static bool IsPurchased(string productId) {
		return PlayerPrefs.GetInt(productId, 0) == 1;
	}
	
	public static bool StaticIsPro() {
		return IsPurchased(PRODUCT_ID_PRO);
	}
	
	public bool IsPro() {
		return StaticIsPro();
	}
	
	public static bool IsCoinDoublerStatic() {
		return IsPurchased(PRODUCT_ID_COIN_DOUBLER);
	}
	
	public bool IsLevelEnabled(string productId) {
		return IsPurchased(productId);
	}
	
	public bool IsPlayerEnabled(string productId) {
		return IsPurchased(productId);
	}
}
