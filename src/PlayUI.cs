/*
 * Controls the gameplay screen loaded on top of the main menu. It borrows the menu bar and coin
 * panel from the main menu scene and handles hints, answer sounds, screenshot sharing and
 * advancing to the next logo. It needs a "Scripts" object carrying MainMenuUI and an "AdHandler"
 * object to be present.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayUI : MenuUI {

	public Animator levelAnim;
	public GameObject hintButton;
	public GameObject sceneObj;
	
	public AudioClip[ ] rightClip;
	public AudioClip wrongClip;
	
	// Use this for initialization
	void Start () {

		levelAnim.SetTrigger("Show");
		
		menuBar = GameObject.Find("MenuBar").gameObject;
		getCoinPanel = GameObject.Find("Scripts").GetComponent<MainMenuUI>().getCoinPanel;

		GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowBanner();
		
		
		
	}
	
	public void ButtonBack()
	{
		Application.LoadLevel("MainMenu");
	}
	
	public void ButtonGetCoin()
	{
		ShowMenuBar();
		PanelShow(getCoinPanel);
		getCoinPanel.GetComponent<GetCoinUI>().activatePanel(true);
		
		
	}
	
	public void LogoZoom(bool inOut)
	{
		levelAnim.SetBool("LogoZoom", inOut);
	}
	
	public void HideMenuBar()
	{
		PanelHide(menuBar);
		
	}

	public void ShowMenuBar()
	{
		PanelShow(menuBar);

	}
	
	public void ButtonContinue()
	{
		ShowMenuBar();
		
		// The level is finished when the saved count of solved logos equals the number of logos in
		// it, and control then goes to the main menu's Back handling. Otherwise the current scene
		// object is destroyed and the next logo scene is loaded.
		if(ObscuredPrefs.GetInt("LevelWord" + Game_Handler.currentLevel) == Game_Handler.jumlahLogo)
		{
			GameObject.Find("Scripts").GetComponent<MainMenuUI>().ButtonBack();			
		}
		else
		{
			ShowMenuBar();
			Destroy(sceneObj);		

			StartCoroutine(NextLogo());
		}
		
		
	}

	IEnumerator NextLogo()
	{
		MainMenuUI.gamePlayLoaded = false;
		
		AsyncOperation ao = Application.LoadLevelAdditiveAsync("Gameplay_UI");
		Loading.loadingBar = ao;
		Loading.activate = true;
		MainMenuUI.gamePlayLoaded = true;
		yield return ao;

	}
	
	public void WrongAnswer()
	{
		levelAnim.SetTrigger("Wrong");
		ActiveHintAnim(true);
		
		audio.clip = wrongClip;
		audio.Play();
		
	}
	
	public void ActiveHintAnim(bool active)
	{
		hintButton.GetComponent<Animator>().SetBool("Ngode", active);
	}

	public void ShareFB()
	{
		StartCoroutine(PostScreenshot());
	}


	IEnumerator PostScreenshot()
	{
		// Waits half a second, then copies the whole screen into an RGB24 texture for the share
		// intent.
		yield return new WaitForSeconds(0.5f);

		int width = Screen.width;
		int height = Screen.height; 

		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();

		AndroidSocialGate.StartShareIntent("Logo Quiz 2",
		                                   "https://play.google.com/store/apps/details?id=com.minonia.logoquiz2",
		                                   tex, 
		                                   "facebook.katana");
		Destroy(tex);
	}

	public void SoundRightAnswer()
	{
		// Range with int arguments excludes the upper bound, so only rightClip[0] and rightClip[1]
		// are ever played.
		audio.clip = rightClip[UnityEngine.Random.Range(0, 2)];
		audio.Play();
	}
	

}
