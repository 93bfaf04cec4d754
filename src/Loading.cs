/*
 * Shows a loading panel and progress bar for the scene load started by Level. The static fields
 * carry the state: start locks the back button, loadingBar holds the operation, and activate shows
 * the panel and drives the bar until the load is done. When the load finishes, both flags are
 * cleared.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
	public Image progress;

	public GameObject panel;
	
	public static AsyncOperation loadingBar = null;
	public static bool activate = false;
	public static bool start = false;

	public Button btnBack;

	void Start () {
		progress.transform.localScale = new Vector2 (0f, 1f);

		activate = false;
		start = false;
	}

	void Update () {
		if (btnBack != null) {
			if (start) {
				btnBack.interactable = false;
			} else {
				btnBack.interactable = true;
			}
		}
		if (activate) {
			panel.SetActive (true);
			StartCoroutine (LevelCoroutine ());
		} else {
			progress.transform.localScale = new Vector2 (0f, 1f);
			panel.SetActive (false);
		}

	}
		
	IEnumerator LevelCoroutine(){
		while (!loadingBar.isDone) {
			// The bar is scaled by progress / 0.9, so 0.45 gives half width and 0.9 gives full
			// width.
			progress.transform.localScale = new Vector2 (loadingBar.progress/0.9f, 1f);
			yield return null;
		}

		// Clearing these hides the panel on the next Update and re-enables the back button.
		activate = false;
		start = false;
	}
}
