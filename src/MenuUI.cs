/*
 * Base class for menu screens, providing animated panel show and hide plus share, store-page and
 * quit actions.
 */
using UnityEngine;
using System.Collections;

public class MenuUI : MonoBehaviour {

	public GameObject menuBar;
	public GameObject menuSide;
	public GameObject getCoinPanel;

	/// <summary>
	/// This method is not virtual, so the ButtonBack methods in subclasses hide this empty one
	/// instead of overriding it.
	/// </summary>
	public void ButtonBack()
	{

	}

	public void PanelShow(GameObject panel)
	{
		panel.SetActive(true);
		if(panel.GetComponent<Animator>())
		{	
			panel.GetComponent<Animator>().SetBool("Show", true);
		}
	}

	/// <summary>
	/// Hiding runs as a coroutine: the Show parameter is cleared, and the panel is deactivated 0.5
	/// seconds later so its exit animation can play.
	/// </summary>
	public void PanelHide(GameObject panel)
	{
		StartCoroutine(Hide(panel));
		
	}

	IEnumerator Hide(GameObject panel)
	{
		if(panel.GetComponent<Animator>())
		{	
			panel.GetComponent<Animator>().SetBool("Show", false);
		}
		yield return new WaitForSeconds(0.5f);
		panel.SetActive(false);
		
	}

	
	public void ShareLink()
	{
		AndroidSocialGate.StartShareIntent("Logo Quiz 2",
		                                   "https://play.google.com/store/apps/details?id=com.minonia.logoquiz2",
		                                   string.Empty);
	}

	public void GameLink(string packageId)
	{
		Application.OpenURL("market://details?id=" + packageId);
	}

	public void RateGame()
	{
		Application.OpenURL("market://details?id=com.minonia.logoquiz2");
	}

	public void ExitApp()
	{
		Application.Quit();
	}
}
