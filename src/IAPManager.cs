/*
 * Wraps the Android billing plugin's purchase manager for five coin packs and an ad-removal
 * product. init registers the products, subscribes to the purchase, consume and setup events, and
 * loads the store. When setup succeeds, product details are fetched and their localized prices are
 * kept in static strings for IAPHandler. A coin-pack purchase is followed by a consume call, and
 * only a successful consume result grants the coins through IAPHandler.AddCoin, with a toast. Ad
 * removal is applied on purchase. All state is static, so callers need no instance.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour
{
	public const string COINS_500 = "500coin";
	public const string COINS_1700 = "1700coin";
	public const string COINS_3400 = "3400coin";
	public const string COINS_7000 = "7000coin";
	public const string COINS_15000 = "15000coin";
	public const string REMOVE_ADS = "removeads";

	public const string BASE64 = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	public static string coin500;
	public static string coin1700;
	public static string coin3400;
	public static string coin7000;
	public static string coin15000;

	/// <summary>
	/// Stops init from subscribing again when IAPHandler's Awake runs later. Without it, each event
	/// would have extra handlers and a single consume would grant coins several times.
	/// </summary>
	private static bool ListnersAdded;

	/// <summary>
	/// Set only after product details have loaded successfully, and exposed through isInited.
	/// </summary>
	private static bool _isInited = false;

	public static void init()
	{
		if(ListnersAdded) return;

		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(COINS_500);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(COINS_1700);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(COINS_3400);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(COINS_7000);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(COINS_15000);
		

		
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;		
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;				
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore(BASE64);
		
		ListnersAdded = true;
	}
	
	/// <summary>
	/// The result arrives later through OnProductPurchased.
	/// </summary>
	public static void purchase(string SKU)
	{
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(SKU);
	}
	
	public static void consume(string SKU)
	{
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SKU);
	}
	
	public static bool isInited 
	{
		get {
			return _isInited;
		}
	}
	
	
	
	/// <summary>
	/// Coin packs are consumed so they can be bought again, and their coins are granted in the
	/// consume callback. Ad removal is applied here directly, and unknown SKUs are ignored.
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
	{
		switch(purchase.SKU) {
			case COINS_500: consume(COINS_500); break;
			case COINS_1700: consume(COINS_1700); break;
			case COINS_3400: consume(COINS_3400); break;
			case COINS_7000: consume(COINS_7000); break;
			case COINS_15000: consume(COINS_15000); break;
			case REMOVE_ADS: IAPHandler.RemoveAds(); break;
		}

	}
	
	/// <summary>
	/// The amount follows the SKU: "1700coin", for example, adds 1700 coins and shows a matching
	/// toast.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
	{
		switch(purchase.SKU) {
			case COINS_500: 
			IAPHandler.AddCoin(500); 
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Coin add 500", 3);
			break;
				
			case COINS_1700: 
			IAPHandler.AddCoin(1700); 
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Coin add 1700", 3);
			break;
			
			case COINS_3400: 
			IAPHandler.AddCoin(3400); 
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Coin add 3400", 3);
			break;
			case COINS_7000: 
			IAPHandler.AddCoin(7000);
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Coin add 7000", 3);
			break;
			
			case COINS_15000: 
			IAPHandler.AddCoin(15000); 
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Coin add 15000", 3);
			break;

		}
	}
	
	
	
	/// <summary>
	/// A failed result is only logged.
	/// </summary>
	private static void OnProductPurchased(BillingResult result)
	{
		if(result.isSuccess)  {
			OnProcessingPurchasedProduct(result.purchase);
		} else {
		}
		
		Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
	}

	
	private static void OnProductConsumed(BillingResult result)
	{
		if(result.isSuccess)  {
			OnProcessingConsumeProduct(result.purchase);
		} else {
		}
		
		Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
	}

	
	private static void OnBillingConnected(BillingResult result)
	{
		// Unsubscribes first, so a repeated setup event does not fetch again. Product details are
		// requested only when setup succeeded.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		if(result.isSuccess) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.RetrieveProducDetails();
		} 
		
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
	}
	
	
	
	private static void OnRetrieveProductsFinised(BillingResult result)
	{
		// One-shot handler: it removes itself before handling the result.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		if(result.isSuccess) {
			// Runs before the prices are read. For each coin pack the inventory reports as
			// purchased, it adds that pack's coins, and if ad removal is owned, it applies it
			// again.
			UpdateStoreData();
			
            // These localized prices are the strings that IAPHandler copies into the store labels.
            coin500 = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(IAPManager.COINS_500).LocalizedPrice;
            coin1700 = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(IAPManager.COINS_1700).LocalizedPrice;
            coin3400 = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(IAPManager.COINS_3400).LocalizedPrice;
            coin7000 = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(IAPManager.COINS_7000).LocalizedPrice;
            coin15000 = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(IAPManager.COINS_15000).LocalizedPrice;

            _isInited = true;
		} else {

		}
	}
	
	private static void UpdateStoreData()
	{
		foreach(GoogleProductTemplate item in SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.Products) {
			Debug.Log("Loaded product: " + item.Title);
		}
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(IAPManager.COINS_500)) {
			IAPHandler.AddCoin(500);
		} 
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(IAPManager.COINS_1700)) {
			IAPHandler.AddCoin(1700);
		} 
		
		
	
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(IAPManager.COINS_3400)) {
			IAPHandler.AddCoin(3400);
		} 
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(IAPManager.COINS_7000)) {
			IAPHandler.AddCoin(7000);
		} 
		
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(IAPManager.COINS_15000)) {
			IAPHandler.AddCoin(15000);
		} 

		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(IAPManager.REMOVE_ADS)) {
				IAPHandler.RemoveAds();
		}
		
	}
}
