/*
 * Scene-side bridge for in-app purchases. The store buttons call the Purchase methods, which pass
 * product IDs to IAPManager. IAPManager's billing callbacks call back into the static AddCoin and
 * RemoveAds here. Update copies the localized prices into the labels.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class IAPHandler : MonoBehaviour {
	public static IAPHandler iap;

	public Text coin500Txt;
	public Text coin1700Txt;
	public Text coin3400Txt;
	public Text coin7000Txt;
	public Text coin15000Txt;

	// Use this for initialization
	void Awake () {
		// The first instance survives scene loads and is stored in iap, and later duplicates
		// destroy their object. IAPManager.init still runs on each Awake, but it returns early
		// after the first call.
		if (iap == null) {
			DontDestroyOnLoad (gameObject);
				iap = this;
		} else if (iap != this) {
			Destroy(gameObject);
		}
		IAPManager.init ();
	}
	
	// Update is called once per frame
	void Update () {
		// Prices arrive asynchronously, so copying them every frame picks them up once they have
		// loaded.
		SetText ();
	}

	public static void AddCoin(int value) {
		GlobalValue.AddCoin (value);

	}

	public static void RemoveAds(){
		// The flag is saved before the menu refreshes its ad button. This needs a "Scripts" object
		// with a MainMenuUI in the scene.
		ObscuredPrefs.SetInt ("AdsFree", 1);
		GameObject.Find ("Scripts").GetComponent<MainMenuUI> ().SetButtonAds ();
	}

	private void SetText(){
		coin500Txt.text = IAPManager.coin500;
		coin1700Txt.text = IAPManager.coin1700;
		coin3400Txt.text = IAPManager.coin3400;
		coin7000Txt.text = IAPManager.coin7000;
		coin15000Txt.text = IAPManager.coin15000;
	}



	//Button
	public void Purchase500(){
		IAPManager.purchase (IAPManager.COINS_500);
	}

	public void Purchase1700(){
		IAPManager.purchase (IAPManager.COINS_1700);
	}

	public void Purchase3400(){
		IAPManager.purchase (IAPManager.COINS_3400);
	}
	public void Purchase7000(){
		IAPManager.purchase (IAPManager.COINS_7000);
	}

	public void Purchase15000(){
		IAPManager.purchase (IAPManager.COINS_15000);
	}

	public void PurchaseAds(){
		IAPManager.purchase (IAPManager.REMOVE_ADS);
	}
}
