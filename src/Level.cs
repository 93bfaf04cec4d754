/*
 * One level button in the level list. LevelMenuUI calls InitiateData with the number, texts,
 * sprites and logo count. The level then creates its "IsOpen" and "CompletedLogo" keys in
 * ObscuredPrefs at 0 if they are missing, and draws itself as locked, open or cleared. Selecting
 * it saves the level number and, after a short delay, loads the Gameplay_UI scene additively,
 * handing the AsyncOperation to Loading for the progress bar.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;


public class Level : MonoBehaviour {

	public Image bg;
	public Image icon;
	public Text tittle;
	public Text desc;
	public Text progress;

	public int lvlNum;
	public int completedLogo;
	public int jmlLogo;

	private Sprite	lvlBgSprite;
	private Sprite	lvlIconSprite;
	private Sprite	lvlBgLock;
	private Sprite	lvlIconLock;
	private Sprite	lvlIconClear;
	
	void Start () {
		
	}

	//Initiating the level data directly and update
	public void InitiateData(int num, string tittleTxt, Sprite bgSprite, Sprite iconSprite, string descTxt, Sprite bgLock, Sprite iconLock, Sprite iconClear, int jumlahLogo){
		lvlNum = num;
		
		lvlBgSprite = bgSprite;
		lvlIconSprite = iconSprite;

		lvlBgLock = bgLock;
		lvlIconLock = iconLock;
		lvlIconClear = iconClear;

		jmlLogo = jumlahLogo;

		// Written only if missing, so a saved unlock is never reset. Level 3, for example, uses
		// the key "IsOpen3".
		if(!ObscuredPrefs.HasKey ("IsOpen" + lvlNum)){
			ObscuredPrefs.SetInt ("IsOpen" + lvlNum, 0);	
		}
		
		tittle.text = tittleTxt;
		desc.text = descTxt;
		
		
		GetProgress();
		UpdateLevel();
	}

	public void Selected() {
		// Loading reads start to disable its back button straight away.
		Loading.start = true;
		audio.Play ();
		// "LvlSel" is saved now and "CurrentLevel" after the delay. Both hold lvlNum.
		ObscuredPrefs.SetInt ("LvlSel", lvlNum);
		StartCoroutine (LoadGamePlay ());


	}

	IEnumerator LoadGamePlay () {
		// Stays false during the 0.5 s wait and turns true when the load begins.
		MainMenuUI.gamePlayLoaded = false;

		yield return new WaitForSeconds (0.5f);
			MainMenuUI.gamePlayLoaded = true;
			ObscuredPrefs.SetInt ("CurrentLevel", lvlNum);
			// The load is additive, so the menu scene stays loaded under the gameplay scene.
			AsyncOperation ao = Application.LoadLevelAdditiveAsync ("Gameplay_UI");
			Loading.loadingBar = ao;
			Loading.activate = true;
			yield return ao;

	}

	//get progress data from memory
	void GetProgress(){
		if(!ObscuredPrefs.HasKey ("CompletedLogo" + lvlNum)){
			ObscuredPrefs.SetInt ("CompletedLogo" + lvlNum, 0);	
		}
	}
	
	void UpdateLevel(){
		Button btn = GetComponent<Button>();
		if(ObscuredPrefs.GetInt("IsOpen"+lvlNum) == 0){
			bg.sprite = lvlBgLock;
			icon.sprite = lvlIconLock;
			
			btn.interactable = false;
		} else {
			bg.sprite = lvlBgSprite;
			icon.sprite = lvlIconSprite;
			
			btn.interactable = true;
		}
		
		completedLogo = ObscuredPrefs.GetInt ("CompletedLogo" + lvlNum);
		progress.text = completedLogo + "/" + jmlLogo;

		// Checked after the lock state, so it overrides it: a level at 50/50 shows iconClear and
		// cannot be clicked even though it is open.
		if (completedLogo == jmlLogo) {
			icon.sprite = lvlIconClear;
			btn.interactable = false;
		}
	}
	
	/// <summary>
	/// Redraws from the saved prefs whenever the object is enabled, so progress made in gameplay
	/// shows when the list reappears.
	/// </summary>
	void OnEnable () {
		UpdateLevel ();
	}
}
