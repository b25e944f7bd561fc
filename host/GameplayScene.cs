/*
 * Builds the gameplay scene in code. It creates the director with the player's data, the archer
 * and its aim, five spawn lanes with fifty story stages, then the camera, map and scenery, and
 * then every canvas panel. At the end it passes the references to the director. Story, Endless and
 * Tutorial produce version 2 stage data through Wave; Legacy produces the version 1 data. Build
 * reads SpawnVersion, PlaneMap and GameAssets' prefabs, so those must be set and registered before
 * it runs.
 */
using static Build;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

// Scene 1, the gameplay: the objects, components, field values, button wiring and stage data its scripts use.
// World and screen share pixels: the archer stands at the bottom middle, five lanes fan out above it.
public static class GameplayScene
{
	/// <summary>
	/// Build reads SpawnVersion and PlaneMap only while it runs, so changing them afterwards does
	/// not affect an already built scene.
	/// </summary>
	public static SpawnControlV001.UseVersion SpawnVersion = SpawnControlV001.UseVersion.Version2;
	public static bool PlaneMap;
	public static readonly Vector3 ArcherPosition = new Vector3(640, 100, 0);
	public const float LaneLength = 560, FireX = 1040, FireY = 200;
	const float Limit = 1500;
	/// <summary>
	/// Boss ids by chapter, two per chapter: Story and Legacy index the table with chapter * 2,
	/// plus 1 for the chapter's tenth stage.
	/// </summary>
	static readonly int[] Bosses = { 1, 2, 3, 4, 2, 5, 4, 6, 5, 7 };

	public static void Build()
	{
		// The canvas sits at (640, 360), the centre of a 1280 by 720 area, so a child at local (0,
		// 0) appears in the middle of the screen.
		Transform canvas = UI("GameCanvas", null, 640, 360).transform;
		// Inside this class, Build names the method being defined, so the helper class has to be
		// written as global::Build. Calls such as UI and Img reach it through the using static.
		Camera uiCam = global::Build.Obj("UICamera").AddComponent<Camera>();
		uiCam.transform.position = new Vector3(640, 360, -10);
		// Both start null and are assigned further down. The button lambdas capture these
		// variables rather than their current values, so a click reads whatever has been assigned
		// by then.
		AdsControlV001 ads = null;
		ResultGetV001 resultGet = null;

		// the director and the player's data
		GameObject directorObject = new GameObject("Director") { tag = "Director" };
		GamePlayDirectorV001 director = directorObject.AddComponent<GamePlayDirectorV001>();
		GameStatV001 gameStat = directorObject.AddComponent<GameStatV001>();
		NetworkControllerV001 network = directorObject.AddComponent<NetworkControllerV001>();
		ArcherParseHTTPRequest parse = directorObject.AddComponent<ArcherParseHTTPRequest>();
		NotificationControlV001 notice = directorObject.AddComponent<NotificationControlV001>();
		directorObject.AddComponent<ControlDamageV001>();
		StatusLiberyV001 statusLibery = directorObject.AddComponent<StatusLiberyV001>();
		statusLibery.freeze = GameAssets.Freeze;
		statusLibery.poison = GameAssets.Poison;
		GameObject playerObject = new GameObject("PlayerInfo");
		PlayerInfoV001 player = playerObject.AddComponent<PlayerInfoV001>();
		player.itemImport = playerObject.AddComponent<ItemImportV001>();
		player.skillLevel = new int[4];
		player.haveItemID = new int[1];
		// Thirty card slots, the same count as the bosses' cardType arrays and the card sprites
		// below.
		player.haveCard = new int[30];
		OfflinePlayerInfoDataV001 offline = playerObject.AddComponent<OfflinePlayerInfoDataV001>();
		offline.playerInfo = player;
		AllTest allTest = directorObject.AddComponent<AllTest>();
		allTest.playerInfo = player;
		allTest.lv = 10;
		allTest.nextLv = 3000;
		parse.playerInfo = player;
		parse.serverURL = ParseStandIn.ParseServer.FunctionsUrl;
		network.mode = NetworkControllerV001.NetworkMode.OnlineHalf;
		network.archerParse = parse;
		network.offlinePlayerInfo = offline;
		network.notificationController = notice;
		// Clips are added in the order given, so music holds Battle, FinalWave, Victory and Defeat
		// at indexes 0 to 3.
		SoundKeep music = Sound("Music", "Battle", "FinalWave", "Victory", "Defeat");
		SoundKeep soundEffect = Sound("SoundEffect", "LevelUp", "Warning");
		SettingUpdateV001 setting = global::Build.Obj("Settings").AddComponent<SettingUpdateV001>();
		setting.music = new AudioMixer { name = "Music" };
		setting.sfx = new AudioMixer { name = "SoundEffect" };

		// the archer, its bow and aim, the spawn points and lanes
		GameObject archer = new GameObject("Archer") { tag = "Player" };
		archer.transform.position = ArcherPosition;
		archer.AddComponent<Animator>();
		ArcherStatV001 stat = archer.AddComponent<ArcherStatV001>();
		ArcherControllerV001 control = archer.AddComponent<ArcherControllerV001>();
		ArcherViewV001 view = archer.AddComponent<ArcherViewV001>();
		WeaponLiberyV001 weapon = archer.AddComponent<WeaponLiberyV001>();
		ItemLiberyV001 item = archer.AddComponent<ItemLiberyV001>();
		FindTargetV001 findTarget = archer.AddComponent<FindTargetV001>();
		DrawAimV001 drawAim = archer.AddComponent<DrawAimV001>();
		stat.playerInfo = player;
		stat.delayAttack = 0.3f;
		stat.swingDmg = 10;
		stat.height = 1;
		stat.haveItemID = new int[1];
		stat.effectPlayer = new[] { GameAssets.Particle, GameAssets.Particle };
		item.coolDown = new[] { 5f };
		item.healRate = new[] { 0.3f };
		GameObject bow = global::Build.Obj("Bow", archer.transform);
		bow.transform.localPosition = Vector3.zero;
		// Both drag inputs get the same sensitivity and angle limit. Only drag1 drives the bow's
		// rotate controller, and the archer controller is given both.
		DragRotateInputV001 drag1 = archer.AddComponent<DragRotateInputV001>(), drag2 = archer.AddComponent<DragRotateInputV001>();
		drag1.sensitivity = drag2.sensitivity = 0.25f;
		drag1.maxAngle = drag2.maxAngle = 30;
		control.dragRotateController = bow.AddComponent<DragRotateControllerV001>();
		control.dragRotateController.dragRotateInput = drag1;
		Transform aim = global::Build.Obj("Aim").transform;
		drawAim.line = global::Build.Obj("AimLine", aim, false);
		drawAim.aimOne = global::Build.Obj("AimOne", aim, false);
		drawAim.aimAll = new GameObject[5];
		// Five aim markers, the same count as the lanes. Every aim object starts inactive under
		// the shared Aim root.
		for (int i = 0; i < 5; i++) drawAim.aimAll[i] = global::Build.Obj("AimAll" + (i + 1), aim, false);
		drawAim.aimSize = 1;

		GameObject spawnObject = new GameObject("SpawnControl");
		LaneLiberyV001 lanes = spawnObject.AddComponent<LaneLiberyV001>();
		lanes.spawn = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Lanes fan from -60 to 60 degrees in 30-degree steps, measured from straight up. For
			// i = 0, sin(-60°) * 560 is about -485 and cos * 560 is 280, so the spawn point is
			// about (155, 380). The middle lane is at (640, 660) and the last at about (1125,
			// 380).
			float angle = (-60 + 30 * i) * Mathf.Deg2Rad;
			lanes.spawn[i] = global::Build.Obj("SpawnPoint" + (i + 1), spawnObject.transform);
			lanes.spawn[i].transform.position = ArcherPosition + new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0) * LaneLength;
		}
		SpawnControlV001 spawn = spawnObject.AddComponent<SpawnControlV001>();
		spawn.laneLibery = lanes;
		// spawnPoint and laneLibery.spawn refer to the same array, so both see the same five
		// points.
		spawn.spawnPoint = lanes.spawn;
		spawn.limitSpawn = 8;
		spawn.version = SpawnVersion;
		// Each array is indexed by the id in its path, so slot 1 holds Monster001. Monsters are
		// registered for ids 1 to 10, big monsters for 1 to 5 and bosses for 1 to 7, which leaves
		// slot 0 and the upper slots with no registered path.
		spawn.monster = Loaded(12, "SetMonster/Monster");
		spawn.bigmonster = Loaded(11, "SetBigMonster/BigMonster");
		spawn.boss = Loaded(11, "SetBoss/Boss");
		SpawnLiberyV002 spawnData = spawnObject.AddComponent<SpawnLiberyV002>();
		spawnData.spawnData = new SpawnData[50];
		SpawnStruct[] legacy = spawnObject.AddComponent<SpawnLiberyV001>().spawnStruct = new SpawnStruct[50];
		// Fifty stages, five chapters of ten, are filled in the same loop for both data versions,
		// so stage s has the same monsters and boss in both.
		for (int s = 0; s < 50; s++)
		{
			spawnData.spawnData[s] = Story(s);
			legacy[s] = Legacy(s);
		}
		spawnData.endlessData = new[] { Endless() };
		spawnData.tutorialData = new[] { Tutorial() };

		weapon.playerInfo = player;
		weapon.arrow = GameAssets.Arrow;
		weapon.arrow02 = GameAssets.PowerArrow;
		weapon.arrow03 = GameAssets.StatusArrow;
		weapon.arrow04 = GameAssets.LaneArrow;
		weapon.arrowRain = GameAssets.ArrowRain;
		weapon.skill0Particle = weapon.skill1Particle = GameAssets.Particle;
		weapon.findTarget = findTarget;
		weapon.laneLibery = findTarget.laneLibery = lanes;
		findTarget.player = archer.transform;
		findTarget.pointer = view.pointer = global::Build.Obj("AimPointer", aim);
		findTarget.line = drawAim.line.transform;
		findTarget.sensitivity = 0.25f;

		// the cameras, the map and the scenery
		GameObject cameraObject = new GameObject("MainCamera") { tag = "MainCamera" };
		Camera mainCam = cameraObject.AddComponent<Camera>();
		ArcherFollowCameraV001 follow = cameraObject.AddComponent<ArcherFollowCameraV001>();
		follow.archer = archer.transform;
		follow.farPlace = global::Build.Obj("CameraFar").transform;
		follow.farPlace.position = cameraObject.transform.position = new Vector3(640, 360, -10);
		follow.nearPlace = global::Build.Obj("CameraNear").transform;
		follow.nearPlace.position = new Vector3(640, 260, -10);
		follow.speed = 3;
		cameraObject.AddComponent<ZoomToV001>().thisCam = mainCam;
		cameraObject.AddComponent<Screenshot>();

		GameObject map = new GameObject("Map");
		GenMapV001 genMap = map.AddComponent<GenMapV001>();
		genMap.farDistance = 200;
		genMap.offsetBetweetMap = 50;
		genMap.planeMap = PlaneMap;
		map.AddComponent<MapLiberyV001>();

		GameObject environment = new GameObject("Environment");
		CloudAnimationV001 clouds = environment.AddComponent<CloudAnimationV001>();
		clouds.cloudObject = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject cloud = global::Build.Obj("Cloud" + (i + 1), environment.transform);
			cloud.transform.localPosition = new Vector3(-500 + 500 * i, 650, 100);
			cloud.AddComponent<SpriteAnimationV001>().spriteRenderer = new[] { cloud.AddComponent<SpriteRenderer>() };
			clouds.cloudObject[i] = cloud.transform;
		}
		clouds.speed = 20;
		clouds.limit = 800;
		EnvironmentControllerV001 scenery = environment.AddComponent<EnvironmentControllerV001>();
		// One entry per chapter, in the same order as GameAssets.LandTexture: Grass, Sand, Snow,
		// Rock and Lava.
		Color[] land = { new Color(0.55f, 0.85f, 0.45f, 1), new Color(0.95f, 0.85f, 0.6f, 1), new Color(0.92f, 0.95f, 1, 1), new Color(0.6f, 0.55f, 0.5f, 1), new Color(0.8f, 0.35f, 0.2f, 1) };
		scenery.colorScene = land;
		scenery.colorMainLight = new[] { Color.white, new Color(1, 0.95f, 0.8f, 1), new Color(0.85f, 0.9f, 1, 1), new Color(0.8f, 0.8f, 0.8f, 1), new Color(1, 0.7f, 0.5f, 1) };
		scenery.colorAmbientLight = new Color[5];
		scenery.colorSkybox = new Color[5];
		scenery.useSkybox = new Material[5];
		scenery.useSharder = new Shader[5];
		scenery.useCloud = new Sprite[5];
		for (int i = 0; i < 5; i++)
		{
			// Color times a float scales alpha too, so grass (0.55, 0.85, 0.45, 1) gives (0.275,
			// 0.425, 0.225, 0.5).
			scenery.colorAmbientLight[i] = land[i] * 0.5f;
			// The land colour is moved 70% of the way toward a light blue; for grass this gives
			// about (0.515, 0.78, 0.835).
			scenery.colorSkybox[i] = Color.Lerp(land[i], new Color(0.5f, 0.75f, 1, 1), 0.7f);
			scenery.useSkybox[i] = new Material { name = "Skybox" + (i + 1) };
			// Index 2 is the Snow chapter, which is the only one given the "Snow" shader.
			scenery.useSharder[i] = Shader.Find(i == 2 ? "Snow" : "Diffuse");
			scenery.useCloud[i] = new Sprite { name = "Cloud" + (i + 1) };
		}
		scenery.terrainMat = new Material { name = "Terrain" };
		scenery.environmentMat = new Material { name = "Environment" };
		scenery.mainLight = global::Build.Obj("MainLight", environment.transform).AddComponent<Light>();
		scenery.mainIntensity = new[] { 1f, 1.1f, 0.9f, 0.7f, 1.2f };
		scenery.landTexture = GameAssets.LandTexture;
		// Only the Snow and Lava chapters, indexes 2 and 4, get the spotlight prefab.
		scenery.useSpotLight = new[] { null, null, GameAssets.SpotLight, null, GameAssets.SpotLight };

		// fade, start and loading images
		Image fade = Img("FadeImage", canvas, 0, 0, 1280);
		// Fully transparent at first. The 1280 square covers the whole canvas width.
		fade.color = new Color(0, 0, 0, 0);
		fade.gameObject.AddComponent<ImageAnimationV001>().maxFade = 0.6f;
		Image start = Img("StartImage", canvas, 0, 0, 400);
		start.gameObject.AddComponent<ImageAnimationV001>();
		start.gameObject.AddComponent<ImageLiberyV001>().sprite = Arts("Start", 1);
		GameObject loadInGame = Img("LoadInGame", canvas, 0, 0, 1280).gameObject;

		// in play: HP bar, pause, and the touch controls
		GameObject gameplayUI = UI("GameplayUI", canvas, 0, 0);
		Transform ui = gameplayUI.transform;
		control.hpBar = Img("HPBar", ui, -440, 320, 300);
		control.gradientHP.SetKeys(new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.green, 1) }, new[] { new GradientAlphaKey(1, 0) });
		Btn("PauseButton", ui, 580, 300, () => director.PauseGame());
		// Canvas children are placed relative to the canvas centre (640, 360), so the world fire
		// point (1040, 200) becomes local (400, -160). The zone and the start touch share that
		// position and size.
		control.touchZone = Touch("FireArea", ui, FireX - 640, FireY - 360, 300, uiCam);
		control.startTouch = Touch("FireTouch", ui, FireX - 640, FireY - 360, 300, uiCam);
		control.dodge = Touch("DodgeButton", ui, -520, -200, 160, uiCam);
		control.Skill0 = Touch("Skill0Button", ui, -340, -290, 110, uiCam);
		control.Skill1 = Touch("Skill1Button", ui, -210, -290, 110, uiCam);
		control.Skill2 = Touch("Skill2Button", ui, -80, -290, 110, uiCam);
		control.Skill3 = Touch("Skill3Button", ui, 50, -290, 110, uiCam);
		control.itemTouch = Touch("ItemButton", ui, -520, 0, 140, uiCam);
		control.selection = UI("SkillSelection", ui, 0, 0, true, 120).GetComponent<RectTransform>();
		SetControllerV001 setController = gameplayUI.AddComponent<SetControllerV001>();
		// The same eight touch objects assigned to the controller above, gathered so they can be
		// handled together.
		setController.touchControl = new[] { control.touchZone.gameObject, control.startTouch.gameObject, control.dodge.gameObject, control.Skill0.gameObject,
			control.Skill1.gameObject, control.Skill2.gameObject, control.Skill3.gameObject, control.itemTouch.gameObject };
		GameObject tutorialHint = UI("TutorialHint", ui, 0, 200, false);
		Text tutorialHintText = Txt("TutorialHintText", tutorialHint.transform, 0, 0);
		control.archerFollowCamera = follow;
		control.dragRotateInput1 = drag1;
		control.dragRotateInput2 = drag2;
		control.findTarget = findTarget;
		control.origin = bow;
		control.weaponLibery = weapon;
		control.itemLibery = item;
		control.drawAim = drawAim;
		control.uiCam = uiCam;

		// frozen: tap to break free
		GameObject statusBreak = UI("StatusBreak", canvas, 0, 0, false);
		StatusBreakControllerV001 breakControl = statusBreak.AddComponent<StatusBreakControllerV001>();
		breakControl.hand = new[] { Img("BreakHandLeft", statusBreak.transform, -200, 0), Img("BreakHandRight", statusBreak.transform, 200, 0) };
		breakControl.effect = new[] { Panel("BreakEffectLeft", statusBreak.transform, -200, 100).gameObject.AddComponent<Image>(), Panel("BreakEffectRight", statusBreak.transform, 200, 100).gameObject.AddComponent<Image>() };
		breakControl.allHand = Arts("Hand", 2);
		Txt("BreakText", statusBreak.transform, 0, 200, "TAP TO BREAK FREE!");
		view.cam = uiCam;
		view.tapObject = GameAssets.Tap;
		view.mainUI = canvas.gameObject;
		view.statusBreakController = breakControl;

		GameObject pauseUI = UI("PauseUI", canvas, 0, 0);
		Txt("PauseText", pauseUI.transform, 0, 250, "PAUSE");
		Btn("ResumeButton", pauseUI.transform, 0, 150, () => director.PauseGame());
		Btn("MusicButton", pauseUI.transform, -100, 0, () => setting.TriggerMusic());
		Btn("SoundEffectButton", pauseUI.transform, 100, 0, () => setting.TriggerSFX());
		Btn("QuitStageButton", pauseUI.transform, 0, -150, () => resultGet.ToMainMenu());

		// intro: 0 nothing, 1 the stage's profile and text
		GameObject introUI = UI("IntroUI", canvas, 0, 0);
		IntroSettingV001 introSetting = introUI.AddComponent<IntroSettingV001>();
		IntroLiberyV001 introLibery = introUI.GetComponent<IntroLiberyV001>();
		introLibery.allProfile = Arts("Profile", 3);
		introLibery.allBossProfile = Arts("BossProfile", 7);
		RectTransform profilePanel = Panel("IntroProfilePanel", introUI.transform, -300, 0);
		introSetting.profile = Img("IntroProfile", profilePanel, 0, 0, 300);
		RectTransform infoPanel = Panel("IntroInfoPanel", introUI.transform, 300, 0);
		introSetting.textStage = Txt("IntroStageText", infoPanel, 0, 150);
		introSetting.description = Txt("IntroDescription", infoPanel, 0, 50);
		introSetting.itemObject = UI("IntroItems", infoPanel, 0, -100);
		introSetting.itemAble = new[] { Img("IntroItem1", introSetting.itemObject.transform, -80, 0), Img("IntroItem2", introSetting.itemObject.transform, 80, 0) };
		introSetting.itemVal = new[] { Txt("IntroItem1Text", introSetting.itemObject.transform, -80, -60), Txt("IntroItem2Text", introSetting.itemObject.transform, 80, -60) };
		Txt("IntroTapText", infoPanel, 0, -250, "TAP TO START");
		IntroControllerV001 intro = introUI.AddComponent<IntroControllerV001>();
		intro.speedSet = 3;
		intro.speedFade = 2;
		intro.limitScreen = Limit;
		// An empty left and right list, used as entry 0 in both menu lists below.
		RectTransformList none = Side(new RectTransform[0], new RectTransform[0]);
		introUI.AddComponent<MainMenuLiberyV001>().menuIndexList = new[] { none, Side(new[] { profilePanel }, new[] { infoPanel }) };

		// banners: 0 nothing, 1 final wave, 2 result, 3 next wave
		GameObject banners = UI("Banners", canvas, 0, 0);
		ShowFinalWaveV001 showFinalWave = banners.AddComponent<ShowFinalWaveV001>();
		showFinalWave.speedSet = 2;
		showFinalWave.limitScreen = Limit;
		RectTransform finalWave = Panel("FinalWaveBanner", banners.transform, 0, 150);
		finalWave.gameObject.AddComponent<Image>();
		finalWave.gameObject.AddComponent<ImageLiberyV001>().sprite = Arts("FinalWave", 2);
		RectTransform waveBanner = Panel("WaveBanner", banners.transform, 0, 150);
		Text waveText = Txt("WaveText", waveBanner, 0, 0);
		GameObject resultUI = UI("ResultUI", canvas, 0, 0);
		RectTransform resultPanel = Panel("ResultPanel", resultUI.transform, -250, 0);
		RectTransform rewardPanel = Panel("ResultRewardPanel", resultUI.transform, 300, 0);
		banners.AddComponent<MainMenuLiberyV001>().menuIndexList = new[] { none, Side(new[] { finalWave }, new RectTransform[0]),
			Side(new[] { resultPanel }, new[] { rewardPanel }), Side(new RectTransform[0], new[] { waveBanner }) };

		// result: win/lose images, counters, next / again / main menu (through the ads), cards won
		Image resultImage = Img("ResultImage", resultPanel, 0, 200, 300);
		resultImage.gameObject.AddComponent<ImageLiberyV001>().sprite = Arts("ResultWinLose", 2);
		Image arrowImage = Img("ResultArrow", resultPanel, 0, 120, 300);
		arrowImage.gameObject.AddComponent<ImageLiberyV001>().sprite = Arts("ResultArrowWinLose", 2);
		resultGet = resultPanel.gameObject.AddComponent<ResultGetV001>();
		resultGet.lvText = Txt("ResultLevel", resultPanel, 0, 0);
		resultGet.expText = Txt("ResultExp", resultPanel, 0, -60);
		resultGet.expObtainedText = Txt("ResultExpObtained", rewardPanel, 0, 150);
		resultGet.goldText = Txt("ResultGold", rewardPanel, 0, 90);
		resultGet.orbText = Txt("ResultOrb", rewardPanel, 0, 30);
		Transform levelUpPos = UI("LevelUpPos", resultPanel, 0, 0).transform;
		GameObject resultButtons = UI("ResultButtons", rewardPanel, 0, -200);
		// The three result buttons pass 1 for next, 2 for again and 0 for the main menu to the ads
		// control, which ads holds once it is assigned below.
		Button nextButton = Btn("NextButton", resultButtons.transform, 150, 0, () => ads.OpenAds(1));
		Text nextText = Txt("NextText", nextButton.transform, 0, 0, "NEXT");
		Button againButton = Btn("AgainButton", resultButtons.transform, 0, 0, () => ads.OpenAds(2));
		Button menuButton = Btn("MainMenuButton", resultButtons.transform, -150, 0, () => ads.OpenAds(0));
		GameObject cardShow = UI("CardShow", resultUI.transform, 0, -200);
		ShowGetItemV001 showGetItem = cardShow.AddComponent<ShowGetItemV001>();
		showGetItem.gameStat = gameStat;
		showGetItem.cardPanel = UI("CardPanel", cardShow.transform, 0, 0, false);
		showGetItem.cardImage = new Image[3];
		showGetItem.cardText = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			showGetItem.cardImage[i] = Img("CardImage" + (i + 1), showGetItem.cardPanel.transform, -200 + 200 * i, 0);
			showGetItem.cardText[i] = Txt("CardText" + (i + 1), showGetItem.cardImage[i].transform, 0, -80);
		}
		showGetItem.cardSprite = Arts("Card", 30);

		// ads shown before leaving the result: the image opens the link, close goes on
		GameObject adsUI = UI("AdsUI", canvas, 0, 2000);
		GameObject adsImage = UI("AdsImage", adsUI.transform, 0, 50, true, 600);
		adsImage.AddComponent<RawImage>();
		ads = adsImage.AddComponent<AdsControlV001>();
		// The Button is added directly rather than through Btn because this object shows a
		// RawImage, not an Image.
		adsImage.AddComponent<Button>().onClick.AddListener(() => ads.OpenUrl());
		Btn("AdsCloseButton", adsUI.transform, 0, -300, () => ads.DoAction());
		ads.adsUI = adsUI;
		ads.resultGet = resultGet;
		ads.notificationControl = notice;
		ads.networkController = network;

		// the gameplay tutorial's steps
		GameObject tutorialUI = UI("TutorialUI", canvas, 0, 0);
		TutorialLiberyV001 tutorialLibery = tutorialUI.AddComponent<TutorialLiberyV001>();
		tutorialLibery.description = new[] {
			"DRAG ON THE FIRE AREA TO AIM AT A LANE, RELEASE TO SHOOT.",
			"HOLD THE AIM A MOMENT TO CHARGE A DOUBLE SHOT.",
			"TAP A SKILL, THEN AIM AND RELEASE TO USE IT.",
			"HOLD DODGE TO STEP ASIDE.",
			"TAP THE POTION TO HEAL." };
		tutorialLibery.icon = Arts("TutorialIcon", 5);
		TutorialControllerV002 tutorial = tutorialUI.AddComponent<TutorialControllerV002>();
		tutorial.descriptionText = Txt("TutorialText", tutorialUI.transform, 0, 100);
		tutorial.icon = Img("TutorialIcon", tutorialUI.transform, 0, -50);
		tutorial.tutorialInGame = tutorialHint;
		tutorial.inGameText = tutorialHintText;
		tutorial.completeText = "WELL DONE!";
		Txt("TutorialTapText", tutorialUI.transform, 0, -250, "TAP TO CONTINUE");

		// notices
		GameObject noticeObject = UI("Notification", canvas, 0, 0, false);
		notice.notificationObject = noticeObject;
		notice.bannerObject = Txt("NotificationBanner", noticeObject.transform, 0, 150);
		notice.descriptionObject = Txt("NotificationDescription", noticeObject.transform, 0, 0);
		// The right and left buttons are created with no listeners; only the back button gets one
		// here.
		notice.buttonRightObject = Btn("NotificationRight", noticeObject.transform, 158, -164);
		notice.buttonTextObject = Txt("NotificationRightText", notice.buttonRightObject.transform, 0, 0);
		notice.buttonLeftObject = Btn("NotificationLeft", noticeObject.transform, -161, -164);
		notice.buttonBackObject = Btn("NotificationBack", noticeObject.transform, -300, 200, () => notice.Deactive()).gameObject;
		notice.archerParse = parse;
		notice.networkController = network;
		notice.playerInfo = player;
		notice.adsControl = ads;

		// Every reference the director uses is handed over at the end, once every object it points
		// to exists.
		director.sound = music;
		director.soundSFX = soundEffect;
		director.archerControl = control;
		director.archerStat = stat;
		director.spawnControl = spawn;
		director.genMap = genMap;
		director.environmentControllerV001 = scenery;
		director.resultGet = resultGet;
		director.playerInfo = player;
		director.gameplayUI = gameplayUI;
		director.fadeImage = fade;
		director.startImage = start;
		director.showFinalWave = finalWave.GetComponent<Image>();
		director.waveText = waveText;
		director.showFinalWaveClass = showFinalWave;
		director.pauseUI = pauseUI;
		director.resultUI = resultUI;
		director.adsUI = adsUI;
		director.resultImage = resultImage;
		director.arrowImage = arrowImage;
		director.finishParticle = director.defeatParticle = director.levelUpParticle = GameAssets.Particle;
		director.levelUpPos = levelUpPos;
		director.nextButton = nextButton;
		director.nextText = nextText;
		director.againButton = againButton;
		director.mainmenuButton = menuButton;
		director.buttonSetResult = resultButtons;
		director.notification = noticeObject;
		director.ads = ads;
		director.notificationControl = notice;
		director.introController = intro;
		director.introUI = introUI;
		director.introSetting = introSetting;
		director.setController = setController;
		director.tutorialUI = tutorialUI;
		director.showGetItem = showGetItem;
		director.loadInGame = loadInGame;
		director.allTest = allTest;
	}

	// stage data: stage = chapter * 10 + index; 2-5 waves, more monsters and lanes further on,
	// a big monster in the last wave from x-3, the boss in the last wave of x-5 and x-10 (as the intro names them)
	static SpawnData Story(int stage)
	{
		// Stage 14, for example, gives chapter 1 and index 4 with three waves. Each wave lasts 2.4
		// and holds 5, 6 and 7 monsters on 3, 3 and 4 spawn points. Monster ids are 3 and 4. The
		// last wave adds big monster 2 and boss Bosses[2], which is 3.
		int c = stage / 10, i = stage % 10, waves = 2 + i / 3;
		SpawnData data = new SpawnData { WaveData = new WaveDataItem[waves] };
		for (int w = 0; w < waves; w++)
		{
			bool last = w == waves - 1;
			// The conditional operator binds looser than &&, so the big monster is c + 1 only when
			// i >= 2 and this is the last wave. i / 9 is 1 only at index 9, which picks the
			// chapter's second boss.
			data.WaveData[w] = Wave(2.5f - 0.1f * c, 3 + c + i / 3 + w, Mathf.Min(5, 1 + (i + w) / 2), c, 40,
				i >= 2 && last ? c + 1 : 0, last && (i == 4 || i == 9) ? Bosses[c * 2 + i / 9] : 0);
		}
		return data;
	}

	// endless: fifty waves through the five chapters' monsters, a big monster every fifth wave
	static SpawnData Endless()
	{
		SpawnData data = new SpawnData { WaveData = new WaveDataItem[50] };
		for (int w = 0; w < 50; w++)
		{
			int c = w / 10;
			// Time per wave falls by 0.03 and is held at 1.2 from wave 44 on, where 2.5 - 1.32 is
			// below 1.2. Counts rise by one every three waves, up to 20 at wave 49. Spawn points
			// reach the cap of 5 at wave 15. Big monsters appear at waves 4, 9, 14 and so on, with
			// id chapter + 1.
			data.WaveData[w] = Wave(Mathf.Max(1.2f, 2.5f - 0.03f * w), 4 + w / 3, Mathf.Min(5, 2 + w / 5), c, 40, w % 5 == 4 ? c + 1 : 0, 0);
		}
		return data;
	}

	// tutorial: one wave of two plain monsters in the middle lane for each of the five steps
	static SpawnData Tutorial()
	{
		SpawnData data = new SpawnData { WaveData = new WaveDataItem[5] };
		// Chapter 0 and second rate 0 leave monster 1 as the only one with a non-zero rate. There
		// is no big monster and no boss.
		for (int w = 0; w < 5; w++) data.WaveData[w] = Wave(2, 2, 1, 0, 0, 0, 0);
		return data;
	}

	static WaveDataItem Wave(float time, int count, int points, int chapter, int secondRate, int big, int boss)
	{
		// Monster ids chapter * 2 + 1 and + 2 cover registered ids 1 to 10 for chapters 0 to 4.
		// The big monster's index is half the count, so 7 gives 3. Boss id 0 means no boss and
		// gets rate 0.
		return new WaveDataItem {
			longTimeInWave = time, monsterInWave = count, canSpawnManyPoint = points,
			monster = new[] { new SpawnMonsterItem { monsterID = chapter * 2 + 1, rate = 100 }, new SpawnMonsterItem { monsterID = chapter * 2 + 2, rate = secondRate } },
			bigmonster = big == 0 ? new SpawnBigMonsterItem[0] : new[] { new SpawnBigMonsterItem { monsterID = big, index = count / 2 } },
			boss = new SpawnMonsterItem { monsterID = boss, rate = boss == 0 ? 0 : 100 } };
	}

	// version 1 data: as many waves as version 2, all five lanes, the same monsters and bosses (the boss in the last wave)
	static SpawnStruct Legacy(int stage)
	{
		// Same wave count as Story. Every wave lasts 2.5 and holds 4 + c + i / 2 monsters, so
		// stage 19 has five waves of 9 and boss Bosses[3], which is 4. A stage without a boss uses
		// -1, where version 2 uses 0.
		int c = stage / 10, i = stage % 10;
		WaveStorageItem[] waves = new WaveStorageItem[2 + i / 3];
		for (int w = 0; w < waves.Length; w++) waves[w] = new WaveStorageItem { longTimeInWave = 2.5f, monsterInWave = 4 + c + i / 2 };
		return new SpawnStruct {
			WaveStorage = waves,
			monster = new[] { new SpawnStructMonster { monsterID = c * 2 + 1, rate = 100 }, new SpawnStructMonster { monsterID = c * 2 + 2, rate = 40 } },
			bossID = i == 4 || i == 9 ? Bosses[c * 2 + i / 9] : -1 };
	}

	static GameObject[] Loaded(int count, string path)
	{
		GameObject[] prefabs = new GameObject[count];
		// The index is padded to three digits to match the names Enemy registers, so i = 7 loads
		// "SetMonster/Monster007". A result that is not a GameObject is stored as null by the as
		// cast.
		for (int i = 0; i < count; i++) prefabs[i] = Resources.Load(path + i.ToString("000")) as GameObject;
		return prefabs;
	}

	static SoundKeep Sound(string name, params string[] clips)
	{
		GameObject go = global::Build.Obj(name);
		go.AddComponent<AudioSource>();
		SoundKeep sound = go.AddComponent<SoundKeep>();
		// Each clip is an empty AudioClip that only carries its name.
		foreach (string clip in clips) sound.clip.Add(new AudioClip { name = clip });
		return sound;
	}

	static Sprite[] Arts(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		// Names are numbered from 1, so Arts("Hand", 2) gives Hand1 and Hand2.
		for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + (i + 1) };
		return sprites;
	}

	static GetTouchV001 Touch(string name, Transform parent, float x, float y, float size, Camera cam)
	{
		// Every touch control gets the same check size, fade speed and colours: white when idle,
		// gray while touched.
		GetTouchV001 touch = Img(name, parent, x, y, size).gameObject.AddComponent<GetTouchV001>();
		touch.cam = cam;
		touch.sizeCheck = 20;
		touch.canFade = true;
		touch.fadeSpeed = 4;
		touch.beginColor = Color.white;
		touch.isTouchColor = Color.gray;
		return touch;
	}
}
