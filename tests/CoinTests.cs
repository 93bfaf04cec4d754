/*
 * Drives the coin screens: each test launches the game, sends click and wait commands, then checks
 * prefs, shown objects and the log, with coin totals counted from the 50 coins a first start
 * grants.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class CoinTests : Session {

	/// <summary>
	/// Purchase manager instance that the tests prime with SetPrice and MarkPaid, before the start
	/// or between commands.
	/// </summary>
	static AndroidInAppPurchaseManager Store { get { return SA_Singleton<AndroidInAppPurchaseManager>.instance; } }

	[Fact]
	public void TheShopOverGameplayHidesItAndBackRestoresIt() {
		Launch();
		Do("click ButtonPlay", "click Level_1", "click ButtonCoinBar");
		Assert.True(Shown("GetCoinPanel") && !Shown("GamePlay"));
		Do("click ButtonBuy");
		Assert.True(Shown("BuyPanel") && !Shown("FreePanel"));
		Assert.EndsWith("banner hidden", Log.TrimEnd());
		Do("click ButtonFree", "click ButtonBack");
		Assert.True(Shown("GamePlay") && !Shown("GetCoinPanel"));
	}

	[Fact]
	public void TheFirstSpinPaysTenTwentyOrFiftyAndLaterOnesTwoFiveOrSeven() {
		Launch();
		Do("click ButtonCoin", "click ButtonSpin", "wait 1", "click ButtonStopSpin", "wait 1");
		// The payout is the new total minus the 50 start coins: a total of 70 means the spin paid
		// 20.
		Assert.Contains(Pref("Coin") - 50, new[] { 10, 20, 50 });
		Assert.Contains("Ad: interstitial YOUR_INTERSTITIAL_SLOT_ID shown", Log);
		Assert.True(Shown("ButtonSpin") && !Shown("ButtonStopSpin"));

		int coins = Pref("Coin");
		Do("click ButtonSpin", "wait 1", "click ButtonStopSpin", "wait 1");
		Assert.Contains(Pref("Coin") - coins, new[] { 2, 5, 7 });
	}

	[Fact]
	public void LikeAndRatePayOnceAndThenTheWatchButtonAppears() {
		Launch();
		Do("click ButtonCoin", "click ButtonLikeFB");
		// A like alone pays 30: 50 + 30 = 80.
		Assert.Equal(80, Pref("Coin"));
		Assert.False(Shown("ButtonWatch"));
		Do("click ButtonRate", "click ButtonLikeFB");
		// Rate adds 100 and the repeated like adds nothing: 80 + 100 = 180.
		Assert.Equal(180, Pref("Coin"));
		Assert.Contains("Open URL: fb://facewebmodal/f?href=https://www.facebook.com/Rendarel", Log);
		Assert.Contains("Toast: Coin add 100", Log);
		Assert.True(Shown("ButtonWatch"));

		Launch();
		Do("click ButtonCoin");
		Assert.False(Exists("ButtonLikeFB") || Exists("ButtonRate"));
		Assert.Equal(180, Pref("Coin"));
	}

	[Fact]
	public void PurchasesPayOnlyWhenPaid() {
		Launch(-1, () => Store.SetPrice(IAPManager.COINS_500, "$0.99"));
		Do("click ButtonCoin", "click ButtonBuy");
		Assert.Equal("$0.99", Text("Price500"));
		Do("click Button500", "click ButtonAdsGetCoin");
		Assert.Equal(50, Pref("Coin"));
		Assert.Equal(0, Pref("AdsFree"));

		// Until these calls the clicks above paid nothing; afterward Button500 gives 50 + 500 =
		// 550.
		Store.MarkPaid(IAPManager.COINS_500);
		Store.MarkPaid(IAPManager.REMOVE_ADS);
		Do("click Button500");
		Assert.Equal(550, Pref("Coin"));
		Assert.Contains("Toast: Coin add 500", Log);
		Assert.False(Store.inventory.IsProductPurchased(IAPManager.COINS_500));
		Do("click ButtonAdsGetCoin");
		Assert.Equal(1, Pref("AdsFree"));
		Assert.False(Exists("ButtonAds") || Exists("ButtonAdsGetCoin"));
	}

	[Fact]
	public void OwnedItemsAreRestoredAtSetup() {
		Launch(-1, () => {
			Store.MarkPaid(IAPManager.REMOVE_ADS);
			// Buying inside setup, before Program.Start, means AdsFree can only come from what the
			// start finds already owned.
			Store.Purchase(IAPManager.REMOVE_ADS);
		});
		Assert.Equal(1, Pref("AdsFree"));
		Assert.False(Exists("ButtonAds"));
	}
}
