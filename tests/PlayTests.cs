/*
 * Plays levels through Session commands and checks the level list, answers, unlocking, logo
 * loading and ad logging. Level progress lives in prefs keyed by level number, so presetting those
 * keys before Launch starts a test mid-game.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : Session {

	[Fact]
	public void LevelSelectShowsEachLevelAndALockedOneCannotBePressed() {
		ObscuredPrefs.SetInt("IsOpen3", 1);
		// Level 3 is open with 49 completed; the asserts expect it to read 49/49, show the cleared
		// icon and have its button disabled.
		ObscuredPrefs.SetInt("CompletedLogo3", 49);
		Launch();
		Do("click ButtonPlay");
		Level first = Get<Level>("Level_1");
		Assert.Equal(new[] { "LEVEL 1", "It's just too easy", "0/50", "LevelIcon1" }, new[] { first.tittle.text, first.desc.text, first.progress.text, first.icon.sprite.name });
		Assert.Equal("LevelIconLocked", Get<Level>("Level_2").icon.sprite.name);
		Assert.Equal("49/49", Get<Level>("Level_3").progress.text);
		Assert.Equal("LevelIconCleared", Get<Level>("Level_3").icon.sprite.name);
		Assert.False(Get<Button>("Level_3").interactable);

		Do("click Level_2");
		Assert.False(Exists("GamePlay"));
		Do("click ButtonBack", "click ButtonPlay");
		// Reopening the level list must reuse MenuLevel instead of adding a second one.
		Assert.Single(Engine.objects, o => o.name == "MenuLevel");
	}

	[Fact]
	public void PlayingALevelCountsRightAnswersAndContinueBringsTheNextLogo() {
		Launch();
		Do("click ButtonPlay", "click Level_1");
		Assert.Equal("1_circle", Get<Image>("Logo").sprite.name);
		Assert.Contains("Ad: SMART_BANNER banner shown", Log);

		// The uppercase answer is accepted for logo 1_circle, and one right answer sets all four
		// counters to 1.
		Do("answer CIRCLE");
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Pref("LevelWord1"), Pref("CompletedLogo1"), Pref("SemuaCompleted"), Pref("Score") });
		AudioSource sound = Get<AudioSource>("GamePlay");
		Assert.StartsWith("Right", sound.clip.name);
		Assert.True(sound.isPlaying);

		Do("click ButtonContinue");
		Assert.Equal("2_square", Get<Image>("Logo").sprite.name);
		Do("click ButtonZoom");
		Assert.True(Get<Animator>("GamePlay").parameters["LogoZoom"]);
		Assert.False(Shown("MenuBar"));
	}

	[Fact]
	public void AWrongOrEmptyAnswerCountsNothingAndShowsTheHint() {
		Launch();
		// A wrong word and then an empty answer are both sent; the zero sum shows that neither
		// counted.
		Do("click ButtonPlay", "click Level_1", "answer square", "answer");
		Assert.Equal(0, Pref("LevelWord1") + Pref("Score") + Pref("SemuaCompleted"));
		Assert.True(Get<Animator>("GamePlay").parameters["Wrong"]);
		Assert.True(Get<Animator>("ButtonHint").parameters["Ngode"]);
		Assert.Equal("Wrong", Get<AudioSource>("GamePlay").clip.name);
	}

	[Fact]
	public void TheLastLogoOpensTheNextLevelAndContinueReturnsToLevelSelect() {
		// Starting at word 1 puts the level on its second logo, 2_square, whose right answer opens
		// level 2.
		ObscuredPrefs.SetInt("LevelWord1", 1);
		Launch();
		Do("click ButtonPlay", "click Level_1", "answer square");
		Assert.Equal(1, Pref("IsOpen2"));
		Assert.True(Shown("UnlockNotif"));
		Do("click ButtonContinue", "wait 3");
		Assert.False(Exists("GamePlay"));
		Assert.True(Get<Button>("Level_2").interactable);
		Assert.False(Shown("UnlockNotif"));
	}

	[Fact]
	public void LogosLoadInNumericOrder() {
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Level2");
		Directory.CreateDirectory(folder);
		// Empty files are written out of order; numeric sorting must yield 1, 2, 10, where plain
		// string sorting would give 1, 10, 2.
		foreach(string logo in new[] { "10_ten", "2_two", "1_one" }) File.WriteAllBytes(Path.Combine(folder, logo + ".png"), new byte[0]);
		ObscuredPrefs.SetInt("IsOpen2", 1);
		Launch();
		Do("click ButtonPlay", "click Level_2");
		Assert.Equal(new[] { "1_one", "2_two", "10_ten" }, Get<WordDatabase>("GamePlay").image.Select(s => s.texture.name));
		Assert.Equal(3, Game_Handler.jumlahLogo);
	}

	[Fact]
	public void AdsShowInPlayAndInTheShopButNoneOnceRemoved() {
		Launch();
		Do("click ButtonPlay", "click Level_1", "click ButtonHome");
		// Only the last logged ad line matters: leaving play must end with the banner hidden.
		Assert.EndsWith("Ad: banner hidden", Log.Split('\n').Last(l => l.StartsWith("Ad:")).Trim());

		ObscuredPrefs.SetInt("AdsFree", 1);
		Launch();
		// With AdsFree set, the whole run through play and a spin must log no ad line at all.
		Do("click ButtonPlay", "click Level_1", "click ButtonCoinBar", "click ButtonSpin", "wait 1", "click ButtonStopSpin", "wait 1");
		Assert.DoesNotContain("Ad:", Log);
	}
}
