/*
 * Runs the game from the console with no display, playing the engine's part. Main starts the frame
 * loop, then turns each input line into a click, answer, key press or wait, and prints the active
 * objects after each one. Start registers a builder method under each scene name and queues the
 * splash scene; any later load of one of those names runs the matching builder. Each builder makes
 * objects with Node, adds the game's components, and wires their fields and button listeners by
 * method name, so a listener's name must match a method on its target. The static clickSound links
 * BuildMainMenu to Press.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. It builds the game's four scenes in code, runs the frames and turns
/// the commands read from standard input into clicks, answers, key presses and waits, printing the screen
/// after each.
/// </summary>
public static class Program {

	/// <summary>
	/// Non-null only while BuildMainMenu wires its buttons. During that time Press adds a
	/// PlaySoundBtn listener on the menu to every button it makes, so buttons built for other
	/// scenes get no such listener.
	/// </summary>
	static MainMenuUI clickSound;

	public static void Main(string[] args) {
		// Only the exact form --notification N passes N; no arguments or any other shape gives -1.
		// For example, {"--notification","7"} gives 7 and {"7"} gives -1. A non-number after the
		// flag makes int.Parse throw before any scene exists.
		Start(args.Length == 2 && args[0] == "--notification" ? int.Parse(args[1]) : -1);
		PrintScreen();
		string line;
		// Engine.quit is tested before each read, so after a command quits, its screen is still
		// printed but no further line is read. End of input, when ReadLine returns null, also ends
		// the loop.
		while(!Engine.quit && (line = Console.ReadLine()) != null) {
			Command(line);
			PrintScreen();
		}
	}

	/// <summary>
	/// Registers the scenes and loads the splash screen, which leads to the main menu by itself.
	/// </summary>
	public static void Start(int notification) {
		// These registrations must come before LoadLevel below, because Engine.Load logs and drops
		// a name it does not know, and loads are matched by these exact strings.
		Engine.RegisterScene("SplashScreen", BuildSplashScreen);
		Engine.RegisterScene("MainMenu", BuildMainMenu);
		Engine.RegisterScene("LevelSelect", BuildLevelSelect);
		Engine.RegisterScene("Gameplay_UI", BuildGameplay);
		SA_Singleton<AndroidNotificationManager>.instance.launchNotificationId = notification;
		Application.LoadLevel("SplashScreen");
		// LoadLevel above only queues the load, so nothing exists until frames run. At a fixed
		// delta of 1/60 s this is Math.Round(4 × 60) = 240 frames. The splash load, stamped frame
		// 0, is built in frame 1, and the remaining frames run its scripts before the first screen
		// is printed.
		Engine.Run(4f);
	}

	/// <summary>
	/// click NAME, answer WORD, escape or wait SECONDS; then a second of game time passes.
	/// </summary>
	public static void Command(string line) {
		// Splitting into at most two parts keeps spaces inside the argument: "answer new york"
		// gives the verb answer and the argument "new york". A blank line gives the verb "" and
		// falls through to the help text.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch(words[0]) {
		case "click":
			// Only active objects count, taken in creation order. The first one with that name
			// that also has a Button wins, so a button on an inactive panel can't be clicked.
			Button button = Engine.objects.Where(o => o.name == arg && o.activeInHierarchy)
				.Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
			if(button == null) Console.WriteLine("No button " + arg + " on the screen");
			else if(!button.interactable) Console.WriteLine(arg + " is not interactable");
			else button.onClick.Invoke();
			break;
		case "answer":
			// GameObject.Find sees only active objects, so this works only while the GamePlay root
			// made by BuildGameplay is active. The answer is passed on unchanged, and Game_Handler
			// compares it ignoring case.
			GameObject play = GameObject.Find("GamePlay");
			if(play == null) Console.WriteLine("No logo in play");
			else play.GetComponent<Game_Handler>().CheckAnswer(arg);
			break;
		case "escape":
			Engine.PressKey(KeyCode.Escape);
			break;
		case "wait":
			// Invariant culture makes "0.5" parse as half a second on any locale, which gives
			// Math.Round(0.5 × 60) = 30 frames. An empty or non-numeric argument makes float.Parse
			// throw, and nothing here catches it.
			Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
			break;
		default:
			Console.WriteLine("Commands: click NAME, answer WORD, escape, wait SECONDS");
			break;
		}
		// These 60 frames follow every verb, even a failed or unknown one. A scene load queued by
		// a click is therefore built, and its Start messages and coroutines have advanced, before
		// the screen is printed.
		Engine.Run(1f);
	}

	/// <summary>
	/// Each active text, image and button, by name.
	/// </summary>
	static void PrintScreen() {
		Console.WriteLine("---------- screen ----------");
		// Objects print in creation order, so a scene's entries follow the order its builder made
		// them. An object shows only if it and all its parents are active.
		foreach(GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
			Text text = o.GetComponent<Text>();
			Image image = o.GetComponent<Image>();
			Button button = o.GetComponent<Button>();
			string line = o.name;
			if(text != null) line += " \"" + text.text + "\"";
			if(image != null && image.enabled) line += " (" + (image.sprite == null ? "no image" : image.sprite.name) + ")";
			if(button != null) line += button.interactable ? " [button]" : " [locked]";
			if(line != o.name) Console.WriteLine("  " + line);
		}
	}

	/// <summary>
	/// Inside a scene builder, Engine.Refresh returns at once. Awake and OnEnable for everything
	/// made here therefore wait until the builder returns and every field and listener is set, so
	/// the order of wiring within a builder does not affect those messages.
	/// </summary>
	static GameObject Node(string name, GameObject parent, bool active = true) {
		GameObject go = new GameObject(name);
		if(parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent, string text) {
		Text label = Node(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(string name, GameObject parent, string sprite) {
		Image image = Node(name, parent).AddComponent<Image>();
		image.sprite = sprite == null ? null : Art(sprite);
		return image;
	}

	/// <summary>
	/// A button calling target.method(argument); in the main menu it also plays the click sound.
	/// </summary>
	static Button Press(string name, GameObject parent, UnityEngine.Object target, string method, object argument = null) {
		Button button = Node(name, parent).AddComponent<Button>();
		// Only the target, method name and argument are stored. At click time Engine.Call finds
		// the method by name and parameter count. A null argument calls a parameterless method;
		// any other value, even false, calls one taking a single parameter; a name with no match
		// does nothing.
		if(target != null) button.onClick.AddListener(target, method, argument);
		if(clickSound != null) button.onClick.AddListener(clickSound, "PlaySoundBtn");
		return button;
	}

	static Sprite Art(string name) {
		return new Sprite { name = name };
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	static void BuildSplashScreen() {
		SplashScreen splash = Node("SplashScreen", null).AddComponent<SplashScreen>();
		splash.splashScr = Picture("Splash", splash.gameObject, "Splash").gameObject;
		splash.loadingImg = Picture("LoadingImage", splash.gameObject, "Loading").gameObject;
	}

	static void BuildMainMenu() {
		GameObject scripts = Node("Scripts", null);
		MainMenuUI menu = scripts.AddComponent<MainMenuUI>();
		GlobalValue values = scripts.AddComponent<GlobalValue>();
		scripts.AddComponent<LocalNotifHandler>();
		scripts.AddComponent<AudioSource>();
		IAPHandler iap = Node("IAPHandler", null).AddComponent<IAPHandler>();
		GameServices services = Node("GameServices", null).AddComponent<GameServices>();
		Node("AdHandler", null).AddComponent<AdHandler>();
		GameObject music = Node("Music", null);
		music.AddComponent<BGSound>();
		music.AddComponent<AudioSource>().clip = Clip("Music");
		menu.btnClip = Clip("Click");
		values.coinClip = Clip("Coin");
		menu.soundOn = Art("SoundOn");
		menu.soundOff = Art("SoundOff");

		GameObject main = menu.menuMain = Node("MenuMain", null);
		values.coinText = Label("CoinText", main, "");
		values.scoreText = Label("ScoreText", main, "");
		// The bar, the setting panel and the coin panel start inactive. Components on them, such
		// as GetCoinUI below, get no Awake until their object is first made active.
		GameObject bar = menu.menuBar = Node("MenuBar", null, false);
		GameObject settings = menu.settingPanel = menu.menuSide = Node("SettingPanel", null, false);
		GameObject shop = menu.getCoinPanel = Node("GetCoinPanel", null, false);
		GetCoinUI coins = shop.AddComponent<GetCoinUI>();
		shop.AddComponent<AudioSource>();
		clickSound = menu;

		Press("ButtonPlay", main, menu, "ButtonPlay");
		Press("ButtonSettings", main, menu, "ButtonSettings");
		Press("ButtonCoin", main, menu, "BuyCoin").onClick.AddListener(menu, "PanelShow", bar);
		menu.btnAds = Press("ButtonAds", main, iap, "PurchaseAds").gameObject;
		Press("ButtonShare", main, menu, "ShareLink");
		Press("ButtonMoreGames", main, menu, "GameLink", "YOUR_OTHER_GAME_PACKAGE");
		Press("ButtonLeaderboard", main, services, "ShowLeaderboard");
		Press("ButtonAchievement", main, services, "ShowAchievement");
		menu.cat = Press("Cat", main, menu, "CatHappy").gameObject;
		Node("CatFace", menu.cat).AddComponent<Animator>();

		Button sound = Press("ButtonSound", settings, menu, "ButtonSound");
		menu.soundImage = sound.gameObject.AddComponent<Image>();
		menu.sndSide = Label("SoundLabel", settings, "");
		coins.btnRateSide = Press("ButtonRateSide", settings, coins, "Rate").gameObject;

		menu.exitPanel = Node("ExitPanel", null, false);
		Label("ExitText", menu.exitPanel, "Exit the game?");
		Press("ButtonExit", menu.exitPanel, menu, "ExitApp");
		Press("ButtonStay", menu.exitPanel, menu, "PanelHide", menu.exitPanel);
		Press("ButtonRateGame", menu.exitPanel, menu, "RateGame");

		menu.unlockNotif = Node("UnlockNotif", null, false);
		Label("UnlockText", menu.unlockNotif, "New level unlocked!");

		menu.btnBack = Press("ButtonBack", bar, menu, "ButtonBack");
		Press("ButtonHome", bar, menu, "ButtonHome");
		Press("ButtonCoinBar", bar, menu, "BuyCoin");
		values.coinMenuBarText = Label("CoinBarText", bar, "");

		coins.buttonBGFree = Picture("TabFree", shop, "TabOn").gameObject;
		Press("ButtonFree", coins.buttonBGFree, coins, "activatePanel", true).interactable = false;
		coins.buttonBGBuy = Picture("TabBuy", shop, "TabOn").gameObject;
		coins.buttonBGBuy.GetComponent<Image>().enabled = false;
		Press("ButtonBuy", coins.buttonBGBuy, coins, "activatePanel", false);

		GameObject free = coins.freePanel = Node("FreePanel", shop);
		coins.slot_machine = Node("SlotMachine", free);
		SlotMachine slot = coins.slotScript = coins.slot_machine.AddComponent<SlotMachine>();
		coins.slot_machine.AddComponent<Animator>();
		coins.slot_machine.AddComponent<AudioSource>();
		slot.roll = Clip("Roll");
		slot.stop = Clip("Stop");
		slot.arrayTextSlot = Enumerable.Range(1, 6).Select(i => Label("Slot" + i, coins.slot_machine, "")).ToArray();
		// One click runs two listeners in order: GetCoinUI.ButtonSpin(true), then
		// SlotMachine.ButtonSpin with no argument. The stop button below calls the GetCoinUI
		// method with false and starts hidden.
		Button spin = Press("ButtonSpin", free, coins, "ButtonSpin", true);
		spin.onClick.AddListener(slot, "ButtonSpin");
		coins.buttonSpin = spin.gameObject;
		coins.buttonStopSpin = Press("ButtonStopSpin", free, coins, "ButtonSpin", false).gameObject;
		coins.buttonStopSpin.SetActive(false);
		coins.btnLikeFB = Press("ButtonLikeFB", free, coins, "LikeFB").gameObject;
		coins.btnRate = Press("ButtonRate", free, coins, "Rate").gameObject;
		coins.btnWatchTemp = Picture("WatchLocked", free, "WatchLocked").gameObject;
		coins.btnWatch = Press("ButtonWatch", free, null, null).gameObject;
		coins.btnWatch.SetActive(false);

		GameObject buy = coins.buyPanel = Node("BuyPanel", shop, false);
		iap.coin500Txt = Label("Price500", buy, "");
		iap.coin1700Txt = Label("Price1700", buy, "");
		iap.coin3400Txt = Label("Price3400", buy, "");
		iap.coin7000Txt = Label("Price7000", buy, "");
		iap.coin15000Txt = Label("Price15000", buy, "");
		// Each pack name forms a method name, Purchase500 through Purchase15000, which is looked
		// up on IAPHandler at click time. A name with no matching method leaves its button doing
		// nothing.
		foreach(string pack in new[] { "500", "1700", "3400", "7000", "15000" }) Press("Button" + pack, buy, iap, "Purchase" + pack);
		menu.btnAdsGetCoin = Press("ButtonAdsGetCoin", buy, iap, "PurchaseAds").gameObject;

		Loading loading = Node("Loading", null).AddComponent<Loading>();
		loading.panel = Node("LoadingPanel", loading.gameObject, false);
		loading.progress = Picture("LoadingBar", loading.panel, "Bar");
		loading.btnBack = menu.btnBack;
		clickSound = null;
	}

	static void BuildLevelSelect() {
		GameObject root = Node("MenuLevel", null);
		root.AddComponent<Animator>();
		LevelMenuUI levels = root.AddComponent<LevelMenuUI>();
		levels.bgSprites = new[] { Art("LevelBg1"), Art("LevelBg2"), Art("LevelBg3") };
		levels.iconSprites = new[] { Art("LevelIcon1"), Art("LevelIcon2"), Art("LevelIcon3") };
		levels.bgLock = Art("LevelBgLocked");
		levels.iconLock = Art("LevelIconLocked");
		levels.iconClear = Art("LevelIconCleared");
		levels.jmlLvl = 3;
		levels.scrollR = Node("ScrollView", root).AddComponent<ScrollRect>();
		levels.scrollR.verticalScrollbar = Node("Scrollbar", root).AddComponent<Scrollbar>();
		levels.lvlParent = Node("Content", levels.scrollR.gameObject);

		// The template sits under an inactive Prefabs node, so it never wakes and is never
		// printed. A copy made by Object.Instantiate keeps LevelPrefab's own active flag, which is
		// true, so the copy shows once it is placed under an active parent.
		GameObject prefab = levels.lvlPrefab = Node("LevelPrefab", Node("Prefabs", root, false));
		Level level = prefab.AddComponent<Level>();
		// Object.Instantiate remaps this listener's target, so each copy's Button calls Selected
		// on its own Level, not on the template's.
		prefab.AddComponent<Button>().onClick.AddListener(level, "Selected");
		prefab.AddComponent<AudioSource>().clip = Clip("Select");
		level.bg = Picture("Bg", prefab, null);
		level.icon = Picture("Icon", prefab, null);
		level.tittle = Label("Title", prefab, "");
		level.desc = Label("Desc", prefab, "");
		level.progress = Label("Progress", prefab, "");
	}

	static void BuildGameplay() {
		GameObject root = Node("GamePlay", null);
		PlayUI play = root.AddComponent<PlayUI>();
		WordDatabase words = root.AddComponent<WordDatabase>();
		Game_Handler handler = root.AddComponent<Game_Handler>();
		root.AddComponent<AudioSource>();
		play.levelAnim = root.AddComponent<Animator>();
		play.sceneObj = root;
		play.rightClip = new[] { Clip("Right1"), Clip("Right2") };
		play.wrongClip = Clip("Wrong");
		handler.wordDatabase = words;
		handler.playUI = play;
		handler.logo = Picture("Logo", root, null);

		Press("ButtonZoom", root, play, "LogoZoom", true).onClick.AddListener(play, "HideMenuBar");
		Press("ButtonZoomOut", root, play, "LogoZoom", false).onClick.AddListener(play, "ShowMenuBar");
		Press("ButtonContinue", root, play, "ButtonContinue");
		Press("ButtonGetCoin", root, play, "ButtonGetCoin");
		Press("ButtonShareFB", root, play, "ShareFB");
		play.hintButton = Press("ButtonHint", root, play, "ActiveHintAnim", false).gameObject;
		play.hintButton.AddComponent<Animator>();
	}
}
