/*
 * Checks the main menu and splash scenes through Session commands: launching, scene loads timed
 * with Engine.Run, settings, navigation, game-service sign-in, the reminder notification and
 * sharing links. Prefs carry across repeated Launch calls within a test, while the log restarts at
 * each one, so later asserts see only the newest run.
 */
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests : Session {

	[Fact]
	public void SplashShowsItsImagesInTurnThenLoadsTheMainMenu() {
		Launch();
		Assert.Contains("Immersive mode on", Log);
		Assert.True(Shown("MenuMain"));
		Assert.False(Exists("SplashScreen"));

		// Loading the splash scene by hand lets Engine.Run step through its timing: splash at 1 s,
		// loading image at 2.5 s, main menu at 4 s.
		Application.LoadLevel("SplashScreen");
		Engine.Run(1f);
		Assert.True(Shown("Splash") && !Shown("LoadingImage"));
		Engine.Run(1.5f);
		Assert.True(Shown("LoadingImage") && !Shown("Splash"));
		Engine.Run(1.5f);
		Assert.True(Shown("MenuMain"));
	}

	[Fact]
	public void FirstStartGrantsFiftyCoinsOnceAndUsedButtonsStayGone() {
		Launch();
		Assert.Equal(50, Pref("Coin"));
		Assert.Equal("50", Text("CoinText"));
		Assert.Equal("0", Text("ScoreText"));

		ObscuredPrefs.SetInt("Rate", 1);
		ObscuredPrefs.SetInt("AdsFree", 1);
		// Prefs persist through this Launch, so a coin count still at 50 shows the grant is not
		// repeated. The preset Rate and AdsFree keys must remove their buttons entirely rather
		// than hide them.
		Launch();
		Assert.Equal(50, Pref("Coin"));
		Assert.False(Exists("ButtonRate") || Exists("ButtonRateSide") || Exists("ButtonAds") || Exists("ButtonAdsGetCoin"));
	}

	[Fact]
	public void SettingsSwitchTheSoundAndTheMusicFadesWithPlay() {
		Launch();
		Do("click ButtonSettings");
		Assert.True(Shown("SettingPanel"));
		Do("click ButtonSound");
		MainMenuUI menu = Get<MainMenuUI>("Scripts");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("SoundOff", menu.soundImage.sprite.name);
		Assert.Equal("Sound Off", menu.sndSide.text);
		// Choosing a sound setting also closes the panel, which is why ButtonSettings is clicked
		// again before the next toggle.
		Assert.False(Shown("SettingPanel"));
		Do("click ButtonSettings", "click ButtonSound");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("Sound On", menu.sndSide.text);
		Do("click ButtonSettings", "click ButtonSettings");
		Assert.False(Shown("SettingPanel"));

		Do("click ButtonPlay");
		// Compared to three decimal places because the music volume fades rather than jumping.
		Assert.Equal(0f, Get<AudioSource>("Music").volume, 3);
		Do("click ButtonBack");
		Assert.Equal(1f, Get<AudioSource>("Music").volume, 3);
	}

	[Fact]
	public void BackHomeEscapeAndExitLeadWhereTheMenuSays() {
		Launch();
		Do("click ButtonPlay", "click ButtonBack");
		Assert.True(Shown("MenuMain") && !Shown("MenuLevel") && !Shown("MenuBar"));
		Do("click ButtonPlay", "click Level_1", "click ButtonHome");
		Assert.True(Shown("MenuMain") && !Exists("GamePlay") && !Shown("MenuLevel"));
		Do("click ButtonPlay", "click Level_1", "click ButtonBack");
		Assert.True(Shown("MenuLevel") && !Exists("GamePlay"));

		Do("click ButtonHome", "escape");
		Assert.True(Shown("ExitPanel"));
		Do("click ButtonStay");
		Assert.False(Shown("ExitPanel"));
		Do("escape", "click ButtonExit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void GameServicesSignInScoreAndAchievements() {
		ObscuredPrefs.SetInt("Score", 7);
		// With 99 already completed, one right answer brings the count to 100, enough for the 25
		// and 100 achievements but not for 200.
		ObscuredPrefs.SetInt("SemuaCompleted", 99);
		Launch();
		Assert.Contains("score 7 submitted to YOUR_LEADERBOARD_ID", Log);
		Do("click ButtonLeaderboard", "click ButtonAchievement");
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID, best 7", Log);
		Assert.Contains("Google Play: achievements []", Log);

		Do("click ButtonPlay", "click Level_1", "answer circle");
		Assert.Contains("YOUR_ACHIEVEMENT_25_ID unlocked", Log);
		Assert.Contains("YOUR_ACHIEVEMENT_100_ID unlocked", Log);
		Assert.DoesNotContain("YOUR_ACHIEVEMENT_200_ID", Log);

		// Sign-in fails here, so each of the two button clicks below logs one login toast, giving
		// two matches.
		Launch(-1, () => SA_Singleton<GooglePlayConnection>.instance.status = GP_PlayServicesStatus.SERVICE_MISSING);
		Assert.Contains("Toast: Login Failed", Log);
		Do("click ButtonLeaderboard", "click ButtonAchievement");
		Assert.Equal(2, Regex.Matches(Log, "Toast: You must Login").Count);
		Assert.DoesNotContain("leaderboard YOUR", Log);
	}

	[Fact]
	public void MainMenuLoadedAgainSignsInOnce() {
		Launch();
		Application.LoadLevel("MainMenu");
		Engine.Run(1f);
		SA_Singleton<GooglePlayConnection>.instance.Connect();
		// One connection comes from the first launch and one from this explicit call; the reloaded
		// scene adds none.
		Assert.Equal(2, Regex.Matches(Log, "Connected!").Count);
	}

	[Fact]
	public void ReminderIsScheduledAndStartingFromItPaysFiftyCoins() {
		Launch();
		// 259200 s is three days.
		Assert.Contains("Notification 1 scheduled in 259200 s", Log);
		Assert.DoesNotContain("Coin add 50", Log);

		// Starting from notification 3 pays 50 on top of the start grant, giving 100.
		Launch(3);
		Assert.Equal(100, Pref("Coin"));
		Assert.Contains("Toast: Coin add 50", Log);

		Application.LoadLevel("MainMenu");
		Engine.Run(1f);
		Assert.Equal(2, Regex.Matches(Log, "Coin add 50").Count);
	}

	[Fact]
	public void SharingAndLinks() {
		Launch();
		Do("click ButtonShare", "click ButtonMoreGames", "escape", "click ButtonRateGame");
		Assert.Contains("Share: Logo Quiz 2: https://play.google.com/store/apps/details?id=com.minonia.logoquiz2", Log);
		Assert.Contains("Open URL: market://details?id=YOUR_OTHER_GAME_PACKAGE", Log);
		Assert.Contains("Open URL: market://details?id=com.minonia.logoquiz2", Log);
		Do("click ButtonPlay", "click Level_1", "click ButtonShareFB");
		Assert.Contains("Share to facebook.katana: Logo Quiz 2", Log);
	}
}
