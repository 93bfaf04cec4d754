/*
 * Turns on immersive mode and shows the splash image for 2 seconds, then the loading image for 1.2
 * seconds. It then loads the main menu scene asynchronously, handing the operation to Loading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour {
	
	public GameObject loadingImg;
	public GameObject splashScr;

	IEnumerator execSplashScreen()
	{
		loadingImg.SetActive(false);
		splashScr.SetActive(true);
		yield return new WaitForSeconds(2f);
		loadingImg.SetActive(true);
		splashScr.SetActive(false);
		yield return new WaitForSeconds(1.2f);
		AsyncOperation ao = Application.LoadLevelAsync("MainMenu");
		Loading.loadingBar = ao;
		Loading.activate = true;
		yield return ao;
	}
	
	void Start () {
		SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();

		StartCoroutine(execSplashScreen());
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
