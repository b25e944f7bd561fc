/*
 * Builds the main menu scene in code. It starts with one Director object that carries the network,
 * server request, notification, offline data and player components. Then it lays out a canvas of
 * panels, one group per menu state, with each button wired to the controller that owns that state.
 * The same PlayerInfoV001 and NotificationControlV001 instances are handed to every script that
 * uses them. Components are created first and cross-linked later, so objects that point at each
 * other are joined only once both exist. UI, Img, Txt, Btn, Panel and Side are not declared here
 * and are reached through the static import of Build.
 */
using static Build;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

// Scene 0, the main menu: the objects, components, field values, button wiring and prefabs its scripts use.
public static class MainMenuScene
{
	/// <summary>
	/// These values are handed to every menu controller built here as limitScreen, speedSet and
	/// speedFade. A panel placed 2000 to either side of its canvas maps to -1360 or 2640 in
	/// Program.OnScreen, outside the 0 to 1280 range there, so the click and texts commands ignore
	/// it.
	/// </summary>
	const float Limit = 2000, Speed = 5, Fade = 2;
	/// <summary>
	/// Read each time the scene is built, so Program must set it from --online before Start. A
	/// later change only applies the next time scene 0 is built.
	/// </summary>
	public static NetworkControllerV001.NetworkMode NetworkMode = NetworkControllerV001.NetworkMode.OnlineHalf;

	/// <summary>
	/// Registered as scene 0 by Program.Start and may run again on each load of that scene, which
	/// is why the popup prefab below is registered only when missing.
	/// </summary>
	public static void Build()
	{
		// Every panel below hangs off this canvas; its position is what Program.OnScreen subtracts
		// to place UI elements on the screen.
		Transform canvas = UI("MenuCanvas", null, 0, 0).transform;

		// All server and player components share this one tagged object, so they can be found with
		// FindGameObjectWithTag.
		GameObject director = new GameObject("Director") { tag = "Director" };
		NetworkControllerV001 network = director.AddComponent<NetworkControllerV001>();
		NetworkPreviewV001 preview = director.AddComponent<NetworkPreviewV001>();
		ArcherParseHTTPRequest parse = director.AddComponent<ArcherParseHTTPRequest>();
		NotificationControlV001 notice = director.AddComponent<NotificationControlV001>();
		OfflinePlayerInfoDataV001 offline = director.AddComponent<OfflinePlayerInfoDataV001>();
		PlayerInfoV001 player = director.AddComponent<PlayerInfoV001>();
		// The item importer lives on the same object and is reached through player.itemImport.
		player.itemImport = director.AddComponent<ItemImportV001>();
		// Fresh arrays of fixed length: four skill levels, one owned item id and thirty cards.
		// unlockStage starts at -1 and language at english.
		player.skillLevel = new int[4];
		player.haveItemID = new int[1];
		player.haveCard = new int[30];
		player.unlockStage = -1;
		player.language = "english";
		// One PlayerInfoV001 is shared: offline data, the request component, the book, the shop,
		// notices, the main menu and stage select all get this same instance.
		offline.playerInfo = player;
		parse.playerInfo = player;
		// Server functions are called at FunctionsUrl, while the internet check below probes
		// BaseUrl of the same server.
		parse.serverURL = ParseStandIn.ParseServer.FunctionsUrl;
		network.mode = NetworkMode;
		// The field is named as a string through Build.Set. global:: is needed because inside this
		// class the bare name Build means the Build method, not the class.
		global::Build.Set(network, "initializationfacebook", true);
		network.archerParse = parse;
		network.offlinePlayerInfo = offline;
		network.notificationController = notice;

		new GameObject("CheckInternet").AddComponent<CheckInternetV001>().probeURL = ParseStandIn.ParseServer.BaseUrl;

		GameObject sound = new GameObject("MenuSound");
		sound.AddComponent<AudioSource>();
		// The book and the shop later receive this same SoundKeep; its two clips are created with
		// a name only.
		SoundKeep soundKeep = sound.AddComponent<SoundKeep>();
		soundKeep.clip.Add(new AudioClip { name = "Click" });
		soundKeep.clip.Add(new AudioClip { name = "BookOpen" });

		// The music and sound effect buttons in the setting panel call TriggerMusic and TriggerSFX
		// on this component.
		SettingUpdateV001 setting = new GameObject("Settings").AddComponent<SettingUpdateV001>();
		setting.music = new AudioMixer { name = "Music" };
		setting.sfx = new AudioMixer { name = "SoundEffect" };

		IAPManager iap = new GameObject("IAPManager").AddComponent<IAPManager>();

		// Starts at alpha 0 and serves as the main menu's fade through mainLibery.fadeBG.
		Image fadeBG = Img("FadeBG", canvas, 0, 0);
		fadeBG.color = new Color(0, 0, 0, 0);
		// At 560,-340 from the canvas centre, OnScreen maps it to 1200,20, just inside the lower
		// right corner.
		Txt("VersionText", canvas, 560, -340).gameObject.AddComponent<ShowVersionV001>();

		// main menu controller: 0 main screen, 1 mode select, 2 stage select, 3 leaving for a stage, 4 endless, 5 menu tutorial, 6 leaderboard
		GameObject mainMenuObject = new GameObject("MainMenu");
		// Three components share one object: the state-switching controller, the library holding
		// each state's panels, and the tutorial check that PlayButton calls.
		MainMenuControllerV001 mainMenu = mainMenuObject.AddComponent<MainMenuControllerV001>();
		MainMenuLiberyV001 mainLibery = mainMenuObject.AddComponent<MainMenuLiberyV001>();
		CheckTutorialV001 checkTutorial = mainMenuObject.AddComponent<CheckTutorialV001>();
		mainLibery.fadeBG = fadeBG;

		// Both start as null but are read only inside button lambdas. A lambda captures the
		// variable, not its current value, so the components assigned further down are the ones
		// used when a button is clicked.
		StageSelectV001 stageSelect = null;
		BookControllerV001 book = null;
		// Secondary controllers for the stat book: BookMenu fades over BookFade, while BookBuyMenu
		// has no fade image.
		MainMenuControllerV001 bookMenu = Controller("BookMenu", Img("BookFade", canvas, 0, 0));
		MainMenuControllerV001 bookBuyMenu = Controller("BookBuyMenu", null);
		// The shop uses InMainMenuControllerV001 with the same speed and limit; its
		// MainMenuLiberyV001 is added only after the shop panel exists.
		InMainMenuControllerV001 shopMenu = new GameObject("ShopMenu").AddComponent<InMainMenuControllerV001>();
		shopMenu.speedSet = Speed;
		shopMenu.limitScreen = Limit;

		// 0 main screen
		RectTransform subPanel = Panel("SubmenuPanel", canvas, -300, -50);
		Mainmenu_Submenu submenu = subPanel.gameObject.AddComponent<Mainmenu_Submenu>();
		string[] subNames = { "Character", "Status", "Skill", "Card" };
		GameObject[] subPanels = new GameObject[subNames.Length];
		for (int i = 0; i < subNames.Length; i++)
		{
			// This copy is needed because a for-loop variable is one shared variable. Without it,
			// every tab would call ToSubMenu(4), the value i has after the loop ends.
			int index = i;
			// Only the Character panel gets true as the last argument, which matches currentSub 0
			// set below. The tabs sit 160 apart, from x -240 to 240.
			subPanels[i] = UI(subNames[i] + "Panel", subPanel, 0, 60, i == 0);
			Btn(subNames[i] + "Tab", subPanel, -240 + i * 160, -220, () => submenu.ToSubMenu(index));
		}
		global::Build.Set(submenu, "currentSub", 0);
		global::Build.Set(submenu, "submenu", subPanels);
		// Placed on the Status panel; its lambda reads book, which is assigned only further down.
		Btn("BuyBookButton", subPanels[1].transform, 0, 0, () => book.CheckGold());
		RectTransform menuButtons = Panel("MenuButtons", canvas, 400, -50);
		Bouncy(menuButtons);
		// Play is given two actions: switch to mode select (state 1) and run the tutorial check.
		Btn("PlayButton", menuButtons, 0, 100, () => mainMenu.SetTo(1), () => checkTutorial.CheckTutorial());
		Btn("ShopButton", menuButtons, 0, 0, () => shopMenu.SetTo(1));
		// Leaderboard is the only main button that switches through SetToAndCheckInternet.
		Btn("LeaderboardButton", menuButtons, 0, -100, () => mainMenu.SetToAndCheckInternet(6));
		RectTransform settingPanel = Panel("SettingPanel", canvas, 560, 300);
		SliceDownV001 sliceDown = settingPanel.gameObject.AddComponent<SliceDownV001>();
		// Mainbutton is the setting button itself. The music and sound effect buttons in the
		// button array both start at the panel origin.
		sliceDown.Mainbutton = Btn("SettingButton", settingPanel, 0, 0, () => sliceDown.TriggerButton()).GetComponent<RectTransform>();
		sliceDown.button = new RectTransform[] {
			Btn("MusicButton", settingPanel, 0, 0, () => setting.TriggerMusic()).GetComponent<RectTransform>(),
			Btn("SoundEffectButton", settingPanel, 0, 0, () => setting.TriggerSFX()).GetComponent<RectTransform>() };
		sliceDown.padder = 10;
		sliceDown.speed = 4;

		// 1 mode select
		RectTransform modePanel = Panel("ModePanel", canvas, 300, 0);
		Bouncy(modePanel);
		// Each mode button first sets its mode on StageSelectV001 and then calls ToBattle;
		// stageSelect is read at click time.
		Btn("ClassicButton", modePanel, 0, 100, () => stageSelect.ClassicMode(), () => stageSelect.ToBattle());
		Btn("EndlessButton", modePanel, 0, 0, () => stageSelect.EndlessMode(), () => stageSelect.ToBattle());
		Btn("ModeBackButton", modePanel, 0, -100, () => mainMenu.SetTo(0));

		// 2 stage select
		RectTransform stagePanel = Panel("StagePanel", canvas, -150, 0);
		// Stage select and its library share the stage panel object.
		stageSelect = stagePanel.gameObject.AddComponent<StageSelectV001>();
		StageSelectLiberyV001 stageLibery = stagePanel.gameObject.AddComponent<StageSelectLiberyV001>();
		stageSelect.bg = Img("StageBG", stagePanel, 0, 0);
		stageSelect.banner = Txt("StageBanner", stagePanel, 0, 300);
		stageLibery.image = new Sprite[5];
		for (int i = 0; i < 5; i++) stageLibery.image[i] = Art("Chapter" + (i + 1));
		Sprite open = Art("StageOpen"), clear = Art("StageClear"), locked = Art("StageLock");
		stageLibery.button = new Button[10];
		stageLibery.textButton = new Text[10];
		stageLibery.imageButton = new Image[10];
		stageLibery.line = new Image[9];
		// Ten stage buttons in five columns and two rows: i = 0 sits at -480,100, i = 4 at
		// 480,100, i = 5 at -480,-100 and i = 9 at 480,-100.
		for (int i = 0; i < 10; i++)
		{
			int index = i;
			Button stage = Btn("StageButton" + (i + 1), stagePanel, -480 + (i % 5) * 240, 100 - (i / 5) * 200, () => stageSelect.ToStage(index));
			// Each button gets its own ButtonStageV001 holding the shared open, clear and lock
			// sprites.
			ButtonStageV001 look = stage.gameObject.AddComponent<ButtonStageV001>();
			look.activeSprite = open;
			look.clearSprite = clear;
			look.lockSprite = locked;
			stageLibery.button[i] = stage;
			stageLibery.textButton[i] = Txt("StageButton" + (i + 1) + "Text", stage.transform, 0, 0);
			stageLibery.imageButton[i] = Img("StageButton" + (i + 1) + "Mark", stage.transform, 40, 40);
			if (i < 9) stageLibery.line[i] = Img("StageLine" + (i + 1), stagePanel, -360 + (i % 5) * 240, 100 - (i / 5) * 200);
		}
		// The tutorial stage sits above the first column at 250, with its line at 175, between it
		// and button 1 at 100.
		stageLibery.buttonTutorial = Btn("TutorialStageButton", stagePanel, -480, 250, () => stageSelect.ToTutorialStage());
		stageLibery.lineTutorial = Img("TutorialStageLine", stagePanel, -480, 175);
		stageLibery.lineColor = new Color[] { Color.white, Color.yellow };
		stageLibery.colorActive = new Color[] { Color.white, Color.gray };
		// Chapter navigation is a separate panel so it can be listed on the right side of state 2,
		// while the stage panel is on the left.
		RectTransform stageNav = Panel("StageNavPanel", canvas, 560, 0);
		Btn("NextChapterButton", stageNav, 0, 100, () => stageSelect.PlusSelect());
		Btn("PreviousChapterButton", stageNav, 0, 0, () => stageSelect.MinusSelect());
		Btn("StageBackButton", stageNav, 0, -100, () => mainMenu.SetTo(1));

		// 4 endless
		RectTransform endlessPanel = Panel("EndlessPanel", canvas, 0, 0);
		Btn("EndlessStartButton", endlessPanel, 0, 0, () => stageSelect.ToEndlessStage());
		// Back from endless returns to mode select (state 1), not the main screen.
		Btn("EndlessBackButton", endlessPanel, 0, -150, () => mainMenu.SetTo(1));

		// 5 menu tutorial
		RectTransform tutorialPanel = Panel("TutorialPanel", canvas, 0, 0);
		TutorialControllerV001 tutorial = tutorialPanel.gameObject.AddComponent<TutorialControllerV001>();
		TutorialLiberyV001 tutorialLibery = tutorialPanel.gameObject.AddComponent<TutorialLiberyV001>();
		tutorialLibery.bg = new Sprite[] { Art("TutorialShade"), Art("TutorialFinish") };
		tutorialLibery.icon = new Sprite[] { Art("IconPeiPei"), Art("IconStatus"), Art("IconSkill"), Art("IconCard"), Art("IconPlay") };
		tutorialLibery.description = new string[] {
			"THIS IS PEI PEI, YOUR ARCHER.",
			"BUY STAT BOOKS TO RAISE HP, ATTACK AND DEFENCE.",
			"UPGRADE YOUR SKILLS HERE.",
			"YOUR CARDS ARE KEPT IN THE GALLERY.",
			"PRESS PLAY AND CHOOSE A STAGE.",
			"HAVE FUN!" };
		tutorial.bg = Img("TutorialBG", tutorialPanel, 0, 0);
		tutorial.description_bg = Img("TutorialDescriptionBG", tutorialPanel, 0, 0);
		tutorial.description_text = Txt("TutorialDescription", tutorial.description_bg.transform, 0, 0);
		tutorial.icon = Img("TutorialIcon", tutorialPanel, 0, 0);
		tutorial.icon_Text = Txt("TutorialIconText", tutorial.icon.transform, 0, 0);
		tutorial.arrow = Img("TutorialArrow", tutorialPanel, 0, 0);
		ImageArrowAnimationV001 arrow = tutorial.arrow.gameObject.AddComponent<ImageArrowAnimationV001>();
		arrow.distance = 20;
		arrow.speed = 60;
		// The tutorial stores TapToContinue as its RectTransform, not as the Text.
		tutorial.tapcontinue_Text = Txt("TapToContinue", tutorialPanel, 0, 0, "TAP TO CONTINUE").rectTransform;
		tutorial.finishObject = UI("TutorialFinish", tutorialPanel, 0, 0, false);
		tutorial.nextButton = Btn("TutorialNextButton", tutorialPanel, 0, 0, () => tutorial.NextState()).gameObject;
		tutorial.backButton = Btn("TutorialBackButton", tutorialPanel, -560, -300, () => tutorial.PreviousState()).gameObject;
		// The tutorial and the tutorial check both point back at the main controller.
		// checkTutorial.bg is the tutorial background's GameObject, not the Image.
		tutorial.mainMenuControl = mainMenu;
		tutorial.mainmenu_Submenu = submenu;
		checkTutorial.mainmenu = mainMenu;
		checkTutorial.bg = tutorial.bg.gameObject;

		// 6 leaderboard
		RectTransform leaderPanel = Panel("LeaderboardPanel", canvas, -200, 0);
		LeaderBoardControllerV001 leaderBoard = leaderPanel.gameObject.AddComponent<LeaderBoardControllerV001>();
		leaderBoard.friendPanal = UI("FriendList", leaderPanel, 0, 250);
		// Each leaderboard row is built from the prefab that FriendRow returns.
		leaderBoard.friendPrefab = FriendRow();
		leaderBoard.textInfo = Txt("LeaderboardInfo", leaderPanel, 0, 0);
		leaderBoard.padding = 10;
		UI("ProfilePicture", leaderPanel, -400, 250).AddComponent<RawImage>().gameObject.AddComponent<ChargePicProfileV001>();
		RectTransform leaderButtons = Panel("LeaderboardButtons", canvas, 500, 0);
		// Login queues the named request Loginfacebook on the network controller. The button
		// itself is kept for the login manager built below.
		Button login = Btn("FacebookLoginButton", leaderButtons, 0, 150, () => network.AddQuery("Loginfacebook"));
		Btn("ShareButton", leaderButtons, 0, 50, () => notice.Share());
		Btn("InviteButton", leaderButtons, 0, -50, () => notice.Invite());
		Btn("LeaderboardBackButton", leaderButtons, 0, -150, () => mainMenu.SetTo(0));

		// Entry i lists the panels of main menu state i, split into left and right sides. The
		// seven entries follow states 0 to 6, and state 3 (leaving for a stage) has none, so this
		// array's order and length must match the state numbers passed to SetTo.
		mainLibery.menuIndexList = new RectTransformList[] {
			Side(new[] { subPanel }, new[] { menuButtons, settingPanel }),
			Side(new RectTransform[0], new[] { modePanel }),
			Side(new[] { stagePanel }, new[] { stageNav }),
			Side(new RectTransform[0], new RectTransform[0]),
			Side(new RectTransform[0], new[] { endlessPanel }),
			Side(new[] { tutorialPanel }, new RectTransform[0]),
			Side(new[] { leaderPanel }, new[] { leaderButtons }) };

		// stat book: BookMenu 4 shows the result over its fade, BookBuyMenu 1 asks to buy, 2 says the gold is short
		Image bookImage = Img("BookImage", canvas, 3000, 3000);
		bookImage.transform.localScale = Vector3.zero;
		ImageShakeV001 shake = bookImage.gameObject.AddComponent<ImageShakeV001>();
		shake.shakeLongTime = 0.5f;
		shake.shakePower = 10;
		RectTransform bookResult = Panel("BookResultPanel", canvas, 0, 0);
		Image bookResultImage = Img("BookResultImage", bookResult, 0, 100);
		Text[] bookDescript = { Txt("BookResultText", bookResult, 0, -50), Txt("BookResultValue", bookResult, 0, -120) };
		Btn("BookResultOkButton", bookResult, 0, -250, () => bookMenu.SetTo(0));
		RectTransform buyPanel = Panel("BuyBookPanel", canvas, 0, 0);
		Btn("BuyBookConfirmButton", buyPanel, -150, -100, () => book.BuyBook(false));
		Btn("BuyBookCancelButton", buyPanel, 150, -100, () => bookBuyMenu.SetTo(0));
		RectTransform poorPanel = Panel("NotEnoughGoldPanel", canvas, 0, 0);
		Btn("NotEnoughGoldOkButton", poorPanel, 0, -100, () => bookBuyMenu.SetTo(0));
		// One empty entry is shared by every unused index; nothing is stored into it.
		RectTransformList none = Side(new RectTransform[0], new RectTransform[0]);
		// BookMenu uses only index 4, the result panel, so SetTo(0) from the OK button shows
		// nothing. BookBuyMenu uses index 1 for the buy prompt and index 2 for too little gold.
		bookMenu.GetComponent<MainMenuLiberyV001>().menuIndexList = new RectTransformList[] { none, none, none, none, Side(new[] { bookResult }, new RectTransform[0]) };
		bookBuyMenu.GetComponent<MainMenuLiberyV001>().menuIndexList = new RectTransformList[] { none, Side(new RectTransform[0], new[] { buyPanel }), Side(new RectTransform[0], new[] { poorPanel }) };
		GameObject bookObject = new GameObject("Book") { tag = "Book" };
		book = bookObject.AddComponent<BookControllerV001>();
		// The book sprites are given in HP, attack, defence order.
		bookObject.AddComponent<BookLiberyV001>().bookImage = new Sprite[] { Art("BookHp"), Art("BookAttack"), Art("BookDefence") };
		book.sound = soundKeep;
		book.networkController = network;
		book.playerInfo = player;
		book.inMenu = bookMenu;
		book.inSubMenu = bookBuyMenu;
		book.notificationControl = notice;
		book.book = bookImage;
		// Particles and other prefabs are created by name through UnityHost.CreatePrefab.
		book.particle = UnityHost.CreatePrefab("BookParticle");
		book.imageShake = shake;
		book.bookDescript = bookDescript;
		book.buyBook = bookResultImage;

		// coin shop: ShopMenu 1 slides the shop in
		RectTransform shopPanel = Panel("CoinShopPanel", canvas, 0, 0);
		// The amounts appear only in object names, for example BuyCoins30000Button and
		// BuyCoins30000Price. The buttons sit at x -300, 0 and 300.
		string[] coins = { "30000", "300000", "600000" };
		Button[] products = new Button[coins.Length];
		for (int i = 0; i < coins.Length; i++)
		{
			// No click action is attached here; IAPShop receives these buttons through its product
			// field.
			products[i] = Btn("BuyCoins" + coins[i] + "Button", shopPanel, -300 + i * 300, 0);
			Txt("BuyCoins" + coins[i] + "Price", products[i].transform, 0, -60);
		}
		IAPShop shop = shopPanel.gameObject.AddComponent<IAPShop>();
		global::Build.Set(shop, "playerInfoV001", player);
		global::Build.Set(shop, "soundKeep", soundKeep);
		global::Build.Set(shop, "product", products);
		Btn("RestorePurchasesButton", shopPanel, -200, -250, () => iap.RestorePurchases());
		Btn("ShopCloseButton", shopPanel, 200, -250, () => shopMenu.SetTo(0));
		// Shop index 1 shows the coin shop on the left side; index 0 is empty, so SetTo(0) from
		// the close button clears it.
		shopMenu.gameObject.AddComponent<MainMenuLiberyV001>().menuIndexList = new RectTransformList[] { none, Side(new[] { shopPanel }, new RectTransform[0]) };
		UI("PopupManager", canvas, 0, 0).AddComponent<PopupManager>();
		// Registered only when Resources cannot load it, so building scene 0 again does not
		// register the popup twice.
		if (Resources.Load("Popup/PopupObj") == null) UnityHost.RegisterResource("Popup/PopupObj", Popup());

		// notices, load screens and the internet check
		GameObject noticeObject = UI("Notification", canvas, 0, 0, false);
		notice.notificationObject = noticeObject;
		notice.bannerObject = Txt("NotificationBanner", noticeObject.transform, 0, 150);
		notice.descriptionObject = Txt("NotificationDescription", noticeObject.transform, 0, 0);
		notice.buttonRightObject = Btn("NotificationRight", noticeObject.transform, 158, -164);
		notice.buttonTextObject = Txt("NotificationRightText", notice.buttonRightObject.transform, 0, 0);
		notice.buttonLeftObject = Btn("NotificationLeft", noticeObject.transform, -161, -164);
		notice.buttonBackObject = Btn("NotificationBack", noticeObject.transform, -300, 200, () => notice.Deactive()).gameObject;
		GameObject reward = UI("WeeklyRewardWindow", canvas, 0, 0, false);
		// The weekly reward window is its own NotificationWindow, with gold and orb texts, an OK
		// button and a reward particle.
		notice.weeklyRewardWindow = new NotificationControlV001.NotificationWindow {
			window = reward,
			infoGold = Txt("WeeklyRewardGold", reward.transform, 0, 50),
			infoOrb = Txt("WeeklyRewardOrb", reward.transform, 0, -50),
			button = Btn("WeeklyRewardOkButton", reward.transform, 0, -150),
			particleReward = UnityHost.CreatePrefab("RewardParticle") };
		notice.archerParse = parse;
		notice.networkController = network;
		notice.playerInfo = player;
		// There are two load screens. MenuLoadScreen goes to the main menu and stage select;
		// NetworkLoadScreen goes to the preview and request components.
		GameObject loadScreen = UI("MenuLoadScreen", canvas, 0, 0, false);
		loadScreen.AddComponent<Image>();
		GameObject networkLoad = UI("NetworkLoadScreen", canvas, 0, 0, false);
		networkLoad.AddComponent<Image>();
		Txt("NetworkLoadText", networkLoad.transform, 0, 0, "LOADING...");
		preview.loadScreen = networkLoad;
		parse.loadScreen = networkLoad;
		// The internet notice holds ExitTriggerV001 with try again and exit buttons. It becomes
		// the main menu's notification object below.
		GameObject internet = UI("InternetNotice", canvas, 0, 0, false);
		ExitTriggerV001 exit = internet.AddComponent<ExitTriggerV001>();
		Btn("TryAgainButton", internet.transform, -150, -100, () => exit.TryAgain());
		Btn("ExitButton", internet.transform, 150, -100, () => exit.ExitGame());

		// The login manager is built after the components it links to, and the network controller
		// and notices are then pointed back at it.
		Allavia_FacebookManagerV001 facebook = new GameObject("FacebookManager").AddComponent<Allavia_FacebookManagerV001>();
		facebook.networkController = network;
		facebook.archerParse = parse;
		facebook.notificationControl = notice;
		facebook.leaderBoard = leaderBoard;
		facebook.loginButton = login.gameObject;
		network.facebookManager = facebook;
		notice.faceManager = facebook;

		// The main controller gets the same Speed, Fade and Limit as the book controllers, plus
		// links to the shared components. main and isplayActive are set true only on it.
		mainMenu.main = true;
		mainMenu.isplayActive = true;
		mainMenu.speedSet = Speed;
		mainMenu.speedFade = Fade;
		mainMenu.limitScreen = Limit;
		mainMenu.archerParseHTTPRequest = parse;
		mainMenu.networkController = network;
		mainMenu.faceManeger = facebook;
		mainMenu.notification = internet;
		mainMenu.notificationControl = notice;
		mainMenu.playerInfo = player;
		mainMenu.loadInGame = loadScreen;
		stageSelect.playerInfo = player;
		stageSelect.mainMenuController = mainMenu;
		stageSelect.archerParseHTTPRequest = parse;
		stageSelect.loadScreen = loadScreen;
	}

	/// <summary>
	/// Makes a menu controller with its own MainMenuLiberyV001 and the shared timing values; the
	/// caller fills menuIndexList afterwards.
	/// </summary>
	static MainMenuControllerV001 Controller(string name, Image fade)
	{
		GameObject go = new GameObject(name);
		MainMenuControllerV001 menu = go.AddComponent<MainMenuControllerV001>();
		go.AddComponent<MainMenuLiberyV001>().fadeBG = fade;
		// A fade image starts at alpha 0; BookBuyMenu passes null and skips this step.
		if (fade != null) fade.color = new Color(0, 0, 0, 0);
		menu.speedSet = Speed;
		menu.speedFade = Fade;
		menu.limitScreen = Limit;
		return menu;
	}

	/// <summary>
	/// Builds the row prefab: a 900 by 138.2 rect with an Image, FreindContentV001, and five named
	/// children whose Text and RawImage components the row script fills.
	/// </summary>
	static GameObject FriendRow()
	{
		GameObject row = UnityHost.CreatePrefab("FriendRow");
		row.AddComponent<RectTransform>().sizeDelta = new Vector2(900, 138.2f);
		row.AddComponent<Image>();
		FreindContentV001 content = row.AddComponent<FreindContentV001>();
		content.rankText = PrefabPart("FriendRank", row).AddComponent<Text>();
		content.pictureImage = PrefabPart("FriendPicture", row).AddComponent<RawImage>();
		content.nameText = PrefabPart("FriendName", row).AddComponent<Text>();
		content.waveText = PrefabPart("FriendWave", row).AddComponent<Text>();
		content.timeText = PrefabPart("FriendTime", row).AddComponent<Text>();
		return row;
	}

	/// <summary>
	/// Builds the prefab registered as Popup/PopupObj. It has an Animator whose toOut clip ending
	/// maps to Destroy, the PopupObj script, and a Popup frame holding confirm, cancel and OK
	/// buttons plus a message text.
	/// </summary>
	static GameObject Popup()
	{
		GameObject popup = UnityHost.CreatePrefab("PopupObj");
		popup.AddComponent<RectTransform>();
		popup.AddComponent<Animator>().clipEndEvents["toOut"] = "Destroy";
		popup.AddComponent<PopupObj>();
		GameObject frame = PrefabPart("Popup", popup);
		PrefabPart("Popup_Confirm_Btn", frame).AddComponent<Button>().gameObject.AddComponent<Image>();
		PrefabPart("Popup_Cancel_Btn", frame).AddComponent<Button>().gameObject.AddComponent<Image>();
		PrefabPart("Popup_Ok_Btn", frame).AddComponent<Button>().gameObject.AddComponent<Image>();
		PrefabPart("Popup_Msg", frame).AddComponent<Text>();
		return popup;
	}

	/// <summary>
	/// Creates a named prefab object with a RectTransform and parents it under the given object.
	/// </summary>
	static GameObject PrefabPart(string name, GameObject parent)
	{
		GameObject go = UnityHost.CreatePrefab(name);
		go.AddComponent<RectTransform>();
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Sprites here carry only a name.
	/// </summary>
	static Sprite Art(string name)
	{
		return new Sprite { name = name };
	}

	/// <summary>
	/// Used for the main buttons and the mode panel: adds an Image and a Bound component with
	/// offset 1.1 and speed 2.
	/// </summary>
	static void Bouncy(RectTransform rect)
	{
		rect.gameObject.AddComponent<Image>();
		Bound bound = rect.gameObject.AddComponent<Bound>();
		bound.offset = 1.1f;
		bound.speed = 2;
	}
}
