/*
 * Drives the main menu scene. It grants a one-time coin bonus, removes ad buttons for ad-free
 * players and keeps the sound setting and its icon in step. It also moves between the main menu,
 * the additively loaded level-select menu and the gameplay screen. lastActiveMenu records which
 * screen Back returns to, and ButtonBack, BuyCoin and ButtonHome branch on it. The static
 * gamePlayLoaded flag is also written by PlayUI, and Update reads it every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class MainMenuUI : MenuUI {

	public GameObject cat;
	public GameObject settingPanel;
	public GameObject btnAds;
	public GameObject btnAdsGetCoin;
	public GameObject unlockNotif;
	public AudioClip btnClip;
	public Image soundImage;
	public Sprite soundOn;
	public Sprite soundOff;
	public Text sndSide;
	
	
	public GameObject menuLevel, menuMain;
	private GameObject menuGamePlay;
	public static bool gamePlayLoaded;
	private bool gameLvlLoaded;
	public GameObject lastActiveMenu;

	public GameObject exitPanel;
	public Button btnBack;
 
	// Use this for initialization
	void Start () {

		StartCoin();
		getCoinPanel.GetComponent<GetCoinUI>().SetBtnRate();

		SetButtonAds();

		lastActiveMenu = menuMain;

	
	}

	void Update()
	{
		// While the notice is visible, a new hideNotif coroutine starts every frame, and the
		// earliest one hides it about 3 seconds after it appeared. Stopping by name cancels every
		// pending one once the notice is gone.
		if(unlockNotif.activeSelf == true)
		{
			StartCoroutine("hideNotif");
		}
		else
		{
			StopCoroutine("hideNotif");
		}

		// While gameplay is loaded, this replaces lastActiveMenu with menuGamePlay every frame,
		// whatever was set elsewhere.
		if(gamePlayLoaded == true)
		{
			lastActiveMenu = menuGamePlay;
			menuLevel.SetActive(false);
		}

		// A stored "sounds" value of 0 means on and 1 means off. Any other value leaves the volume
		// and icon unchanged.
		if(ObscuredPrefs.GetInt("sounds") == 0)
		{
			AudioListener.volume = 1;
			soundImage.sprite = soundOn;
			sndSide.text = "Sound On";
		}
		else if(ObscuredPrefs.GetInt("sounds") == 1)
		{
			AudioListener.volume = 0;
			soundImage.sprite = soundOff;
			sndSide.text = "Sound Off";
		}
		
		
		if(Input.GetKeyDown(KeyCode.Escape) && menuMain.activeSelf == true)
		{
			PanelShow(exitPanel);
		}



	}
	
	
	IEnumerator hideNotif()
	{
		yield return new WaitForSeconds(3f);
		PanelHide(unlockNotif);
	}

	public void ShowNotif()
	{
		PanelShow(unlockNotif);
	}

	public void ButtonSettings()
	{
		if(settingPanel.activeSelf == true)
		{
			PanelHide(settingPanel);
		}
		else
		{
			PanelShow(settingPanel);
		}
	}
	
	public void ButtonSound()
	{
		if(ObscuredPrefs.GetInt("sounds") == 1)
		{
			ObscuredPrefs.SetInt("sounds", 0);
		}
		else if(ObscuredPrefs.GetInt("sounds") == 0)
		{
			ObscuredPrefs.SetInt("sounds", 1);
		}

		if(settingPanel.activeSelf == true)
		{
			PanelHide(settingPanel);
		}



	}
	
	
	public void ButtonBack()
	{

		// From the main menu, Back closes whichever of the coin panel or level menu is open, then
		// hides the menu bar and reshows the main menu.
		if(lastActiveMenu == menuMain)
		{
			if(getCoinPanel.activeSelf == true)
			{
				PanelHide(getCoinPanel);
				GameObject.Find("AdHandler").GetComponent<AdHandler>().HideBanner();
			}
			else if(menuLevel.activeSelf == true)
			{
				PanelHide(menuLevel);
				BGSound.fadeIn = true;
			}

			PanelHide(menuBar);
			PanelShow(lastActiveMenu);


		}
		else if(lastActiveMenu == menuLevel)
		{
			// The coin panel was opened from the level menu, so Back returns there and resets the
			// target to the main menu for the next Back.
			PanelHide(getCoinPanel);
			PanelShow(lastActiveMenu);  
			lastActiveMenu = menuMain;

			GameObject.Find("AdHandler").GetComponent<AdHandler>().HideBanner();

		}
		else if(lastActiveMenu == menuGamePlay)
		{
			// In gameplay, the first Back closes the coin panel and restores the hidden gameplay
			// screen. A later Back destroys the gameplay object and returns to level select.
			if((getCoinPanel.activeSelf == true))
			{
				if(menuGamePlay != null)
				{
					menuGamePlay.SetActive(true);
				}
				PanelHide(getCoinPanel);

				GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowBanner();
			}
			else
			{
				Destroy(GameObject.Find("GamePlay").gameObject);
				gamePlayLoaded = false;
				PanelShow(menuLevel);
					
				lastActiveMenu = menuMain;

				GameObject.Find("AdHandler").GetComponent<AdHandler>().HideBanner();
			}
		}
		
		
	}
	
	public void BuyCoin() 
	{
		PanelHide(menuSide);
		PanelShow(getCoinPanel);
	
		// Records the level menu as the return target so ButtonBack can reopen it after the coin
		// panel.
		if(menuLevel && menuLevel.activeSelf == true)
		{
			PanelHide(menuLevel);
			lastActiveMenu = menuLevel;
		}

		if(gamePlayLoaded == true)
		{
			if(menuGamePlay == null)
			{
				menuGamePlay = GameObject.Find("GamePlay");
			}
			if(menuGamePlay.activeSelf == true)
			{
				menuGamePlay.SetActive(false);
			}
		}

	}
	
	public void ButtonPlay()
	{

		PanelHide(menuMain);
		BGSound.fadeIn = false;
		Loading.start = true;
		// The level-select scene is loaded additively only once. Later calls just reshow
		// menuLevel.
		if(gameLvlLoaded == false)
		{
			StartCoroutine(LoadLevelSel());
		}
		else
		{
			PanelShow(menuLevel);
			StartCoroutine(WaitAnim(menuLevel.GetComponent<Animator>()));
		}
		
		PanelShow(menuBar);

	}

	IEnumerator LoadLevelSel()
	{
		
		yield return new WaitForSeconds(0.5f);
		AsyncOperation ao = Application.LoadLevelAdditiveAsync("LevelSelect");
		Loading.loadingBar = ao;
		Loading.activate = true;
		yield return ao;
		
		
		// menuLevel is replaced by the object found in the newly loaded scene.
		menuLevel = GameObject.Find("MenuLevel");
		gameLvlLoaded = true;
	}
	
	
	
	public void PlaySoundBtn()
	{
		audio.Stop();
		audio.clip = btnClip;
		audio.Play();
	}
	
	public void CatHappy()
	{
		cat.GetComponentInChildren<Animator>().SetTrigger("Happy");
	}
	
	public void ButtonHome()
	{
		
		PanelHide(menuBar);
	
		if(getCoinPanel.activeSelf == true)
		{
			PanelHide(getCoinPanel);

		}
		
		if(gameLvlLoaded == true)
		{
			PanelHide(menuLevel);
		}
		
		if(gamePlayLoaded == true)
		{
			Destroy(GameObject.Find("GamePlay"));
			if(menuGamePlay != null)
			{
				Destroy(menuGamePlay);
			}

			gamePlayLoaded = false;
		}
		
		BGSound.fadeIn = true;
	 	PanelShow(menuMain);
		lastActiveMenu = menuMain;

		GameObject.Find("AdHandler").GetComponent<AdHandler>().HideBanner();
		
	}



	public void SetButtonAds()
	{
		if(ObscuredPrefs.GetInt("AdsFree") == 1)
		{
			Destroy(btnAds);
			Destroy(btnAdsGetCoin);
		}
	}

	public void SetBtnBack(bool isTrue)
	{
		if(isTrue == true)
		{
			btnBack.interactable = true;
		}
		else
		{
			btnBack.interactable = false;
		}
	}

	IEnumerator WaitAnim(Animator anim)
	{
		// Clears the loading flag half a second after the level menu's current animation state
		// would finish.
		yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length + 0.5f);
		Loading.start = false;
	}

	void StartCoin()
	{
		// The "StartCoin" flag ensures the 50-coin bonus is granted only once.
		if(ObscuredPrefs.GetInt("StartCoin") != 1)
		{
			GlobalValue.AddCoin(50);
			ObscuredPrefs.SetInt("StartCoin", 1);
		}
	}


}
