/*
 * Runs the coin screen. It switches between the free-coin and buy panels, drives the slot
 * machine's spin and stop buttons, and grants one-time coin rewards for a like and a rating.
 * Pressing spin or stop starts a timed coroutine that swaps the two buttons, and the stop path
 * credits the slot's coin value through GlobalValue.AddCoin before asking AdHandler for an
 * interstitial. The reward flags are kept in ObscuredPrefs under "LikeFB" and "Rate". Once both
 * flags are 1, SetWatchAds destroys btnWatchTemp and shows btnWatch. Enabling and disabling the
 * screen tells AdHandler which interstitial to load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GetCoinUI : MonoBehaviour {

	public GameObject	slot_machine;
	public GameObject	buttonSpin;
	public GameObject	buttonStopSpin;

	public GameObject	buttonBGFree;
	public GameObject	buttonBGBuy;
	public GameObject	freePanel;
	public GameObject	buyPanel;

	//coin reward
	public SlotMachine slotScript;

	//free Coin
	public GameObject	btnLikeFB;
	public GameObject	btnRate;
	public GameObject	btnRateSide;

	public GameObject	btnWatchTemp;
	public GameObject	btnWatch;


	// Use this for initialization
	void Start () {
		// Start re-applies the saved reward flags so that buttons already claimed are removed on
		// every load.
		SetLikeFB ();
		SetBtnRate ();
	}
	
	void OnEnable () {
		GameObject.Find ("AdHandler").GetComponent<AdHandler> ().LoadInterSlot ();
	}

	void OnDisable () {
		GameObject.Find ("AdHandler").GetComponent<AdHandler> ().LoadInterGameplay ();
	}

	// Update is called once per frame
	void Update () {
		// While the slot machine is hidden, any pending spin or stop sequence is stopped, so it
		// can no longer swap buttons or pay coins, and the buttons are reset to their idle state.
		if (!slot_machine.activeInHierarchy) {
			StopAllCoroutines ();
			buttonSpin.SetActive (true);
			buttonStopSpin.SetActive (false);
		}
	}

	/// <summary>
	/// With free true, the free panel shows, its tab is highlighted and not clickable, and the buy
	/// tab is clickable; false reverses all of this. The banner shows only on the free panel.
	/// </summary>
	public void activatePanel(bool free){
		buttonBGFree.GetComponent<Image>().enabled = free;
		buttonBGFree.GetComponentInChildren<Button>().interactable = !free;
		freePanel.SetActive (free);

		buttonBGBuy.GetComponent<Image>().enabled = !free;
		buttonBGBuy.GetComponentInChildren<Button>().interactable = free;
		buyPanel.SetActive (!free);
		if (!free) {
			//Ad banner hide
			GameObject.Find ("AdHandler").GetComponent<AdHandler> ().HideBanner ();
		} else {
			//Ad banner show
			GameObject.Find ("AdHandler").GetComponent<AdHandler> ().ShowBanner ();
		}
	}

	/// <summary>
	/// The spin button disappears at once, but stop only appears 1.2 s later, so the spin cannot be
	/// stopped right away.
	/// </summary>
	IEnumerator ButtonSpinHide(){
		buttonSpin.SetActive (false);
		yield return new WaitForSeconds (1.2f);
		buttonStopSpin.SetActive (true);
	}

	/// <summary>
	/// Takes 1.2 s in total: the sound plays at 0.5 s, then at 1.2 s the spin button returns and
	/// the coins are credited.
	/// </summary>
	IEnumerator ButtonSpinShow(){
		buttonStopSpin.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		audio.Play ();
		yield return new WaitForSeconds (0.7f);
		buttonSpin.SetActive (true);
		// GetCoinVal is read only now, after both delays, not when stop was pressed.
		GlobalValue.AddCoin (slotScript.GetCoinVal());

		GameObject.Find ("AdHandler").GetComponent<AdHandler> ().ShowInterstisial ();
	}

	/// <summary>
	/// The coroutines are started by name, so the strings must match the method names.
	/// </summary>
	public void ButtonSpin(bool spin){
		slot_machine.GetComponent<Animator> ().SetBool ("Spin", spin);
		if (spin) {
			StartCoroutine ("ButtonSpinHide");
		}else {
			StartCoroutine("ButtonSpinShow");
		}
	}

	public void LikeFB(){
		string fbURL = "https://www.facebook.com/Rendarel";
		Application.OpenURL ("fb://facewebmodal/f?href=" + fbURL);
		// The flag is saved before SetLikeFB runs, so that call sees 1 and destroys the button.
		// The reward is 30 coins.
		ObscuredPrefs.SetInt ("LikeFB", 1);
		GlobalValue.AddCoin (30);
		SetLikeFB ();

		SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Coin add 30", 3);
	}

	/// <summary>
	/// Runs from Start and after LikeFB. SetWatchAds checks both flags, so the watch button appears
	/// only once rating is also done.
	/// </summary>
	void SetLikeFB(){
		if (ObscuredPrefs.GetInt ("LikeFB") == 1) {
			Destroy(btnLikeFB);
			SetWatchAds();
		}
	}



	public void Rate(){
		Application.OpenURL ("market://details?id=com.minonia.logoquiz2");
		// Same order as LikeFB: the flag is saved first, so SetBtnRate removes both rate buttons.
		// The reward is 100 coins.
		ObscuredPrefs.SetInt ("Rate", 1);
		GlobalValue.AddCoin (100);
		SetBtnRate ();
		SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Coin add 100", 3);
	}

	public void SetBtnRate(){
		if (ObscuredPrefs.GetInt ("Rate") == 1) {
			Destroy(btnRate);
			Destroy(btnRateSide);
			SetWatchAds();
		}
	}

	public void SetWatchAds(){
		if (ObscuredPrefs.GetInt ("Rate") == 1 && ObscuredPrefs.GetInt ("LikeFB") == 1) {
			Destroy(btnWatchTemp);
			btnWatch.SetActive(true);
		}
	}
}
