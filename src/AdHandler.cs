/*
 * Sends ad requests to the single AndroidAdMobController kept by SA_Singleton. LoadInterSlot and
 * LoadInterGameplay differ only in the unit ID they pass to LoadInter. HideBanner is the one call
 * made whatever AdsFree holds, so a banner shown before ads were removed can still be taken down.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Banner and interstitial ads. Once "AdsFree" is 1 (ads removed) nothing is shown or loaded.
/// </summary>
public class AdHandler : MonoBehaviour {

	public const string INTER_SLOT_ID = "YOUR_INTERSTITIAL_SLOT_ID";
	public const string INTER_GAMEPLAY_ID = "YOUR_INTERSTITIAL_GAMEPLAY_ID";

	public void ShowBanner()
	{
		if(ObscuredPrefs.GetInt("AdsFree") != 1)
		{
			SA_Singleton<AndroidAdMobController>.Instance.ShowBanner(GADBannerSize.SMART_BANNER);
		}
	}

	public void HideBanner()
	{
		SA_Singleton<AndroidAdMobController>.Instance.HideBanner();
	}

	public void LoadInterSlot()
	{
		LoadInter(INTER_SLOT_ID);
	}

	public void LoadInterGameplay()
	{
		LoadInter(INTER_GAMEPLAY_ID);
	}

	public void ShowInterstisial()
	{
		if(ObscuredPrefs.GetInt("AdsFree") != 1)
		{
			SA_Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
		}
	}

	void LoadInter(string adUnitId)
	{
		if(ObscuredPrefs.GetInt("AdsFree") != 1)
		{
			SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd(adUnitId);
		}
	}
}
