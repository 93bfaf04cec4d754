// Stand-ins for the Android plugin (its enums are src/AndroidNative.cs), whose services are not rebuilt:
// billing, sign-in and scores, the device (toasts, notifications, sharing, immersive mode) and ads.
// Each prints what it does. Billing answers unpaid: only a test's own call marks a sku paid or prices it.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shared T, on an object of its own that survives scene loads.
/// </summary>
public static class SA_Singleton<T> where T : MonoBehaviour, new() {
	static T shared;

	public static T instance { get { return Instance; } }

	public static T Instance {
		get {
			if(!shared) {
				GameObject go = new GameObject(typeof(T).Name);
				UnityEngine.Object.DontDestroyOnLoad(go);
				shared = go.AddComponent<T>();
			}
			return shared;
		}
	}
}

public class BillingResult {
	public bool isSuccess;
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
}

public class GooglePurchaseTemplate {
	public string SKU;
}

public class GoogleProductTemplate {
	public string SKU;
	public string Title;
	public string LocalizedPrice;
}

public class AndroidInventory {
	public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
	internal List<string> owned = new List<string>();

	public GoogleProductTemplate GetProductDetails(string sku) {
		return Products.Find(p => p.SKU == sku);
	}

	public bool IsProductPurchased(string sku) {
		return owned.Contains(sku);
	}
}

public class AndroidInAppPurchaseManager : MonoBehaviour {
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	public AndroidInventory inventory = new AndroidInventory();
	readonly List<string> paid = new List<string>();
	readonly Dictionary<string, string> prices = new Dictionary<string, string>();

	public AndroidInventory Inventory { get { return inventory; } }

	public void AddProduct(string sku) {
		inventory.Products.Add(new GoogleProductTemplate { SKU = sku, Title = sku });
	}

	public void LoadStore(string base64Key) {
		Answer(ActionBillingSetupFinished, true, "Billing set up", null);
	}

	public void RetrieveProducDetails() {
		foreach(GoogleProductTemplate p in inventory.Products) prices.TryGetValue(p.SKU, out p.LocalizedPrice);
		Answer(ActionRetrieveProducsFinished, true, inventory.Products.Count + " products", null);
	}

	/// <summary>
	/// Answers before returning, whereas the real plugin opens Google Play's purchase screen and
	/// raises ActionProductPurchased only after the buyer acts.
	/// </summary>
	public void Purchase(string sku) {
		bool ok = paid.Remove(sku);
		if(ok) inventory.owned.Add(sku);
		Answer(ActionProductPurchased, ok, ok ? sku + " bought" : sku + " not paid", sku);
	}

	public void Consume(string sku) {
		bool ok = inventory.owned.Remove(sku);
		Answer(ActionProductConsumed, ok, ok ? sku + " consumed" : sku + " not owned", sku);
	}

	/// <summary>
	/// For tests only: the buyer pays for one purchase of sku.
	/// </summary>
	public void MarkPaid(string sku) {
		paid.Add(sku);
	}

	/// <summary>
	/// For tests only: the store gives sku a price.
	/// </summary>
	public void SetPrice(string sku, string price) {
		prices[sku] = price;
	}

	static void Answer(Action<BillingResult> action, bool ok, string message, string sku) {
		Debug.Log("Billing: " + message);
		if(action != null) action(new BillingResult { isSuccess = ok, response = ok ? 0 : 1, message = message, purchase = new GooglePurchaseTemplate { SKU = sku } });
	}
}

public class GooglePlayConnectionResult {
	public GP_PlayServicesStatus code;

	public bool IsSuccess { get { return code == GP_PlayServicesStatus.SUCCESS; } }
}

public class GooglePlayConnection : MonoBehaviour {
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	/// <summary>
	/// For tests only: any other status makes sign-in fail with it.
	/// </summary>
	public GP_PlayServicesStatus status = GP_PlayServicesStatus.SUCCESS;

	/// <summary>
	/// Reports the preset status at once with no real sign-in. On a device, connecting to Google
	/// Play Games runs asynchronously and may show a sign-in screen.
	/// </summary>
	public void Connect() {
		Debug.Log("Google Play: sign-in " + status);
		if(ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { code = status });
	}
}

public class GooglePlayManager : MonoBehaviour {
	readonly Dictionary<string, long> best = new Dictionary<string, long>();
	readonly List<string> achievements = new List<string>();

	public void SubmitScoreById(string leaderboardId, long score) {
		long old;
		if(!best.TryGetValue(leaderboardId, out old) || score > old) best[leaderboardId] = score;
		Debug.Log("Google Play: score " + score + " submitted to " + leaderboardId);
	}

	public void ShowLeaderBoardById(string leaderboardId) {
		long score;
		best.TryGetValue(leaderboardId, out score);
		Debug.Log("Google Play: leaderboard " + leaderboardId + ", best " + score);
	}

	public void UnlockAchievementById(string achievementId) {
		if(achievements.Contains(achievementId)) return;
		achievements.Add(achievementId);
		Debug.Log("Google Play: achievement " + achievementId + " unlocked");
	}

	public void ShowAchievementsUI() {
		Debug.Log("Google Play: achievements [" + string.Join(", ", achievements) + "]");
	}
}

public class LocalNotificationTemplate {
	public int id;
	public string title;
	public string message;
	public int seconds;
}

public class AndroidNotificationManager : MonoBehaviour {
	public event Action<int> OnNotificationIdLoaded;

	/// <summary>
	/// Set by the start: the notification the app was started from, -1 when none.
	/// </summary>
	public int launchNotificationId = -1;

	readonly List<LocalNotificationTemplate> pending = new List<LocalNotificationTemplate>();

	public void ShowToastNotification(string text, int duration) {
		Debug.Log("Toast: " + text);
	}

	public int ScheduleLocalNotification(string title, string message, int seconds) {
		pending.Add(new LocalNotificationTemplate { id = pending.Count + 1, title = title, message = message, seconds = seconds });
		Debug.Log("Notification " + pending.Count + " scheduled in " + seconds + " s: " + title + ": " + message);
		return pending.Count;
	}

	public List<LocalNotificationTemplate> LoadPendingNotifications(bool includeAll) {
		return new List<LocalNotificationTemplate>(pending);
	}

	public void LocadAppLaunchNotificationId() {
		if(OnNotificationIdLoaded != null) OnNotificationIdLoaded(launchNotificationId);
	}
}

public static class AndroidSocialGate {
	public static void StartShareIntent(string caption, string message, string subject) {
		Debug.Log("Share: " + caption + ": " + message);
	}

	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern) {
		Debug.Log("Share to " + packageNamePattern + ": " + caption + ": " + message + " with a " + texture.width + "x" + texture.height + " picture");
	}
}

public class ImmersiveMode : MonoBehaviour {
	public void EnableImmersiveMode() {
		Debug.Log("Immersive mode on");
	}
}

/// <summary>
/// Ads: one banner, and one interstitial loaded at a time.
/// </summary>
public class AndroidAdMobController : MonoBehaviour {
	bool banner;
	string interstitial;

	public void ShowBanner(GADBannerSize size) {
		if(banner) return;
		banner = true;
		Debug.Log("Ad: " + size + " banner shown");
	}

	public void HideBanner() {
		if(!banner) return;
		banner = false;
		Debug.Log("Ad: banner hidden");
	}

	public void LoadInterstitialAd(string adUnitId) {
		interstitial = adUnitId;
		Debug.Log("Ad: interstitial " + adUnitId + " loaded");
	}

	public void ShowInterstitialAd() {
		if(interstitial == null) return;
		Debug.Log("Ad: interstitial " + interstitial + " shown");
		interstitial = null;
	}
}
