/*
 * Plays whole stages in the host through Game, using touches, key presses and frame counts, then
 * checks gameplay state, screens and the saved PlayerInfo.xml. Stage seeds the save file, sets the
 * static stage choice on SystemStageV001 and loads scene 2. Start taps past the intro and waits
 * for GameState.Play. Shoot, Step, Fight and Track aim each drag at the nearest enemy's lane until
 * a wanted state comes. Result waits for Finish and taps into the result screen. Tests read the
 * static gameState on GamePlayDirectorV001 and set other static fields directly before loading a
 * scene.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// Returns a fresh Game on the given stage index and mode, with 100 frames run after loading
	/// scene 2 so the stage intro text can be read at once.
	/// </summary>
	static Game Stage(int stage, GameMode mode = GameMode.Classic, params string[] edits)
	{
		Game game = new Game();
		// These 60 frames let the first start write the guest's PlayerInfo.xml, which the edits
		// below rewrite.
		game.Run("frames 60");
		// Edits come in old/new pairs of text replaced in the save, so ("<exp>0</exp>",
		// "<exp>1050</exp>") starts the player at 1050 exp.
		for (int i = 0; i < edits.Length; i += 2) File.WriteAllText(Path.Combine(game.Data, "PlayerInfo.xml"), game.Saved("PlayerInfo.xml").Replace(edits[i], edits[i + 1]));
		// These static fields pick the mode, the stage index and, with nextscene 1, the gameplay
		// scene as what the loading scene 2 opens next, so they must be set before scene 2 is
		// loaded.
		SystemStageV001.gameMode = mode;
		SystemStageV001.subState = stage;
		SystemStageV001.nextscene = 1;
		game.Run("scene 2", "frames 100");
		return game;
	}

	/// <summary>
	/// Touches and releases finger 0, then runs up to 300 frames until gameState is Play; it does
	/// not assert that Play was reached.
	/// </summary>
	static void Start(Game game)
	{
		game.Run("touch 0 640 360", "frames 2", "release 0");
		Until(game, GameState.Play, 300);
	}

	static void Until(Game game, GameState state, int frames)
	{
		// This stops early once the state matches and does not fail when the limit runs out, so
		// callers assert afterwards where it matters.
		for (int i = 0; i < frames && GamePlayDirectorV001.gameState != state; i++) game.Run("frames 1");
	}

	static List<GameObject> Enemies()
	{
		// Enemies are sorted by distance to GameplayScene.ArcherPosition, nearest first, so index
		// 0 is the target that Shoot aims at.
		return UnityHost.Objects.Where(o => o.tag == "Enemy").OrderBy(o => Vector3.Distance(o.transform.position, GameplayScene.ArcherPosition)).ToList();
	}

	static int Arrows()
	{
		// The number of live arrow objects tells whether a shot fired and how many arrows a skill
		// added.
		return UnityHost.Objects.Count(o => o.GetComponent<ArrowStatV001>() != null);
	}

	// drags 120 px a lane from the aimed lane to the nearest monster's lane, holds to charge, releases
	static void Shoot(Game game, int hold = 2)
	{
		// With no enemy the aim falls back to lane 2.
		GameObject enemy = Enemies().FirstOrDefault();
		int lane = enemy == null ? 2 : enemy.GetComponent<EnemyStatV001>().inLane;
		// The drag moves 120 px per lane between the archer's GetPointInLane and the target. For
		// example, aimed at lane 2 with the target in lane 3, x = 1040 + 120 × 1 = 1160; with the
		// target in lane 1, x = 920.
		int x = 1040 + 120 * (lane - game.Find<FindTargetV001>("Archer").GetPointInLane);
		// hold is the number of frames the drag is kept down before release, which the
		// charged-shot callers raise to 15; 10 frames then run before the caller looks again.
		game.Run("touch 0 1040 200", "frames 2", "move 0 " + x + " 200", "frames " + hold, "release 0", "frames 10");
	}

	static void Step(Game game, int hold = 2)
	{
		// With no enemy on the field, 10 frames pass instead so the next wave can arrive.
		if (Enemies().Count > 0) Shoot(game, hold);
		else game.Run("frames 10");
	}

	static void Fight(Game game, GameState until, int shots)
	{
		// At most shots steps are taken, stopping at the wanted state, and the assert fails the
		// test if that state never came.
		for (int i = 0; i < shots && GamePlayDirectorV001.gameState != until; i++) Step(game);
		Assert.Equal(until, GamePlayDirectorV001.gameState);
	}

	// fights with charged shots until the victory, noting each monster seen once as wave * 10 + lane
	static Dictionary<GameObject, int> Track(Game game)
	{
		Start(game);
		Dictionary<GameObject, int> seen = new Dictionary<GameObject, int>();
		GamePlayDirectorV001 director = game.Find<GamePlayDirectorV001>("Director");
		// The fight is bounded by 500 steps with 15-frame holds.
		for (int i = 0; i < 500 && GamePlayDirectorV001.gameState != GameState.Victory; i++)
		{
			Step(game, 15);
			// The key is the GameObject and TryAdd keeps the first value, so each monster records
			// the wave and lane of its first sighting; wave 2, lane 3 gives 23.
			foreach (GameObject enemy in Enemies()) seen.TryAdd(enemy, director.GetCurrentWave * 10 + enemy.GetComponent<EnemyStatV001>().inLane);
		}
		Assert.Equal(GameState.Victory, GamePlayDirectorV001.gameState);
		return seen;
	}

	static void Result(Game game)
	{
		// This waits up to 3000 frames for Finish, then 90 more before the tap that leads into the
		// result screen the tests read next.
		Until(game, GameState.Finish, 3000);
		game.Run("frames 90", "touch 0 640 360", "frames 2", "release 0", "frames 5");
	}

	static void Tap(Game game, int x, int y)
	{
		// Tap uses finger 1, apart from the finger 0 that Shoot drags, so a held finger 1 and a
		// drag can run together.
		game.Run("touch 1 " + x + " " + y, "frames 2", "release 1", "frames 2");
	}

	[Fact]
	public void LoadingWaitsItsDelayThenOpensTheNextScene()
	{
		Game game = new Game();
		game.Run("frames 60");
		SystemStageV001.nextscene = 1;
		// At frame 25 the loading screen is still up and the gameplay scene is not; by frame 35
		// the gameplay scene has replaced it.
		game.Run("scene 2", "frames 25");
		Assert.True(game.Active("Loading"));
		Assert.False(game.Active("Director"));
		game.Run("frames 10");
		Assert.False(game.Active("Loading"));
		Assert.True(game.Active("Archer"));
		// nextscene 0 makes the same loading scene open the main menu instead.
		SystemStageV001.nextscene = 0;
		game.Run("scene 2", "frames 40");
		Assert.True(game.Active("MenuButtons"));
	}

	[Fact]
	public void ShootingEveryWaveWinsTheStageLevelsUpAndSavesTheRewardAndNextStage()
	{
		// Starting from 1050 exp, this stage's exp reward is expected to bring the player to LV 2.
		Game game = Stage(0, GameMode.Classic, "<exp>0</exp>", "<exp>1050</exp>");
		Assert.Equal("STAGE : 1-1", game.Text("IntroStageText"));
		Start(game);
		Fight(game, GameState.Move, 100);
		game.Run("frames 40");
		// Forty frames after the state first becomes Move, the FinalWaveBanner must have slid to
		// local x 0.
		Assert.Equal(0, game.Find<RectTransform>("FinalWaveBanner").localPosition.x, 0);
		Fight(game, GameState.Victory, 100);
		Result(game);
		GameStatV001 stat = game.Find<GameStatV001>("Director");
		Assert.True(stat.obtainedGold > 0);
		Assert.Equal("ResultWinLose1", game.Find<Image>("ResultImage").sprite.name);
		Assert.Equal("+" + stat.obtainedGold, game.Text("ResultGold"));
		Assert.Equal("LV 2", game.Text("ResultLevel"));
		// The guest starts with 20000 gold, so the save must hold that plus the stage's gold and
		// exp; unlockStage goes from the guest's -1 to 1.
		Assert.Equal(20000 + stat.obtainedGold, game.SavedInt("PlayerInfo.xml", "gold"));
		Assert.Equal(1050 + stat.obtainedExp, game.SavedInt("PlayerInfo.xml", "exp"));
		Assert.Equal(3, game.SavedInt("PlayerInfo.xml", "orb"));
		Assert.Equal(1, game.SavedInt("PlayerInfo.xml", "unlockStage"));
		// NextButton first shows an ad that is closed before the next stage's intro, 1-2, appears.
		game.Run("click NextButton");
		game.WaitForAd();
		game.Run("click AdsCloseButton", "frames 100");
		Assert.Equal("STAGE : 1-2", game.Text("IntroStageText"));
	}

	[Fact]
	public void MonstersReachingTheArcherLoseTheStageAndAPotionHeals()
	{
		Game game = Stage(0);
		Start(game);
		ArcherStatV001 archer = game.Find<ArcherStatV001>("Archer");
		// Without shooting, monsters are left to reach the archer until HP is 70 or less, for at
		// most 1000 frames.
		for (int i = 0; i < 100 && archer.HP > 70; i++) game.Run("frames 10");
		// The HP bar's fill must equal HP / maxHp to 3 decimals.
		Assert.Equal(archer.HP / archer.maxHp, game.Find<Image>("HPBar").fillAmount, 3);
		float hp = archer.HP;
		// The tap at (120, 360) drinks a potion: HP must rise by 20 to 33.1, and the save later
		// shows 4 of item 0 left from the guest's 5.
		Tap(game, 120, 360);
		Assert.InRange(archer.HP, hp + 20, hp + 33.1f);
		Result(game);
		// Left alone, the archer dies. That gives HP 0, the lose sprite and no NextButton, and
		// unlockStage stays -1.
		Assert.Equal(0, archer.HP);
		Assert.Equal("ResultWinLose2", game.Find<Image>("ResultImage").sprite.name);
		Assert.False(game.Active("NextButton"));
		Assert.Equal(-1, game.SavedInt("PlayerInfo.xml", "unlockStage"));
		Assert.Equal(4, game.SavedInt("PlayerInfo.xml", "haveitemid0"));
		game.Run("click AgainButton");
		game.WaitForAd();
		game.Run("click AdsCloseButton", "frames 100");
		Assert.Equal("STAGE : 1-1", game.Text("IntroStageText"));
	}

	[Fact]
	public void SkillsSelectFireTheirShotAndCannotSelectWhileCoolingDown()
	{
		// The edits switch the saved haveskillid2 and haveskillid3 from 0 to 1, so all four skill
		// buttons can be used.
		Game game = Stage(8, GameMode.Classic, "<haveskillid2>0", "<haveskillid2>1", "<haveskillid3>0", "<haveskillid3>1");
		Start(game);
		ArcherControllerV001 control = game.Find<ArcherControllerV001>("Archer");
		// (300, 70) hits Skill0Button, and the selection marker moves onto it; a second tap there
		// deselects it, giving selectSkill -1.
		Tap(game, 300, 70);
		Assert.Equal(0, control.selectSkill);
		Assert.Equal(game.Find<RectTransform>("Skill0Button").position, control.selection.position);
		Tap(game, 300, 70);
		Assert.Equal(-1, control.selectSkill);
		Tap(game, 300, 70);
		game.Run("frames 150");
		Shoot(game);
		// A shot with a skill selected spawns exactly one SkillId0V001 object and clears the
		// selection.
		Assert.Single(UnityHost.Objects.Where(o => o.GetComponent<SkillId0V001>() != null));
		Assert.Equal(-1, control.selectSkill);
		// Straight after use, skill 0 is cooling down, so tapping it selects nothing.
		Tap(game, 300, 70);
		Assert.Equal(-1, control.selectSkill);
		// The skill at (430, 70) fires a SkillId1V001 shot; 20 frames later some enemy must carry
		// Poison.
		Tap(game, 430, 70);
		Shoot(game);
		Assert.Single(UnityHost.Objects.Where(o => o.GetComponent<SkillId1V001>() != null));
		game.Run("frames 20");
		Assert.Contains(Enemies(), e => e.GetComponent<EnemyControllerV001>().statusAliment.statusAliment == StatusAliments.Poison);
		Tap(game, 560, 70);
		// The skill at (560, 70) must add five arrow objects in one shot.
		int arrows = Arrows();
		Shoot(game);
		Assert.Equal(arrows + 5, Arrows());
		// The skill at (690, 70) spawns SkillId3V001, and an ArrowRain(Clone) must appear within
		// 60 frames.
		Tap(game, 690, 70);
		Shoot(game);
		Assert.Single(UnityHost.Objects.Where(o => o.GetComponent<SkillId3V001>() != null));
		for (int i = 0; i < 60 && !game.Active("ArrowRain(Clone)"); i++) game.Run("frames 1");
		Assert.True(game.Active("ArrowRain(Clone)"));
		// After 150 more frames skill 0 has cooled down and can be selected again.
		game.Run("frames 150");
		Tap(game, 300, 70);
		Assert.Equal(0, control.selectSkill);
	}

	[Fact]
	public void HoldingDodgeStepsAsideWithoutFiringAndReleasingReturns()
	{
		Game game = Stage(0);
		Start(game);
		Transform archer = game.Find<Transform>("Archer");
		ArcherControllerV001 control = game.Find<ArcherControllerV001>("Archer");
		// Finger 1 held at (120, 160) keeps the archer dodging, and a finger-0 drag during it
		// fires nothing.
		game.Run("touch 1 120 160", "frames 30", "touch 0 1040 200", "frames 3", "release 0", "frames 3");
		Assert.Equal(ArcherState.Dodge, control.GetArcherState);
		// While dodging, the archer's x sits between 642.5 and 643.
		Assert.InRange(archer.position.x, 642.5f, 643);
		Assert.Equal(0, Arrows());
		// After release and 45 frames the archer is back in Idle near x 640 and can shoot again.
		game.Run("release 1", "frames 45");
		Assert.Equal(ArcherState.Idle, control.GetArcherState);
		Assert.InRange(archer.position.x, 640, 640.4f);
		Shoot(game);
		Assert.Equal(1, Arrows());
		// A finger-0 drag that starts on the dodge spot also dodges, even after it moves away.
		game.Run("touch 0 120 160", "frames 5", "move 0 400 160", "frames 5");
		Assert.Equal(ArcherState.Dodge, control.GetArcherState);
	}

	[Fact]
	public void AFreezingMonsterStopsTheArcherUntilItIsTappedFree()
	{
		Game game = Stage(0);
		// The first monster of wave 0 is changed to monsterID 2 before the start; the loop below
		// waits up to 900 frames for the archer to reach Stop.
		game.Find<SpawnLiberyV002>("SpawnControl").spawnData[0].WaveData[0].monster[0].monsterID = 2;
		Start(game);
		ArcherControllerV001 control = game.Find<ArcherControllerV001>("Archer");
		for (int i = 0; i < 900 && control.GetArcherState != ArcherState.Stop; i++) game.Run("frames 1");
		game.Run("frames 2");
		Assert.Equal("TAP TO BREAK FREE!", game.Text("BreakText"));
		Image hand = game.Find<Image>("BreakHandLeft");
		string sprite = hand.sprite.name;
		// Seven frames later the break hand's sprite must differ, so the hand is animated.
		game.Run("frames 7");
		Assert.NotEqual(sprite, hand.sprite.name);
		// While stopped, a shot fires no arrow.
		Shoot(game);
		Assert.Equal(0, Arrows());
		// Eleven taps at (640, 500) still leave the archer stopped; the twelfth frees it and hides
		// StatusBreak.
		for (int i = 0; i < 11; i++) Tap(game, 640, 500);
		Assert.Equal(ArcherState.Stop, control.GetArcherState);
		Tap(game, 640, 500);
		Assert.NotEqual(ArcherState.Stop, control.GetArcherState);
		Assert.False(game.Active("StatusBreak"));
	}

	[Fact]
	public void FreezeWearsOffAfterItsTimeAndPoisonTakesHpEachSecondForItsTime()
	{
		Game game = Stage(0);
		Start(game);
		ArcherControllerV001 control = game.Find<ArcherControllerV001>("Archer");
		ArcherStatV001 archer = game.Find<ArcherStatV001>("Archer");
		// A Freeze with statusLongTime 1, added straight to the list, holds the archer in Stop at
		// frame 25 and is over by frame 35.
		control.listStatusAliment.Add(new StatusAlimentsData { statusAliment = StatusAliments.Freeze, statusLongTime = 1 });
		game.Run("frames 25");
		Assert.Equal(ArcherState.Stop, control.GetArcherState);
		game.Run("frames 10");
		Assert.Equal(ArcherState.Idle, control.GetArcherState);
		// Poison lasting 2.5 at 5 damage is added. HP reads 105 after 45 frames and 100 after 30
		// more, one 5-point drop. Once the poison has left the list, HP is still 100.
		control.listStatusAliment.Add(new StatusAlimentsData { statusAliment = StatusAliments.Poison, statusLongTime = 2.5f, statusDmg = 5 });
		game.Run("frames 45");
		Assert.Equal(105, archer.HP);
		game.Run("frames 30");
		Assert.Equal(100, archer.HP);
		game.Run("frames 45");
		Assert.Empty(control.listStatusAliment);
		Assert.Equal(100, archer.HP);
	}

	[Fact]
	public void PauseStopsTheStageUntilResumed()
	{
		Game game = Stage(0);
		Start(game);
		game.Run("frames 150");
		Transform enemy = Enemies()[0].transform;
		Vector3 at = enemy.position;
		// During 60 paused frames the enemy stays put; within 30 frames of resuming it must move
		// down by more than 30 in y.
		game.Run("click PauseButton", "frames 60");
		Assert.Equal("PAUSE", game.Text("PauseText"));
		Assert.Equal(at, enemy.position);
		game.Run("click ResumeButton", "frames 30");
		Assert.False(game.Active("PauseUI"));
		Assert.True(enemy.position.y < at.y - 30);
	}

	[Fact]
	public void TheTutorialWalksItsStepsAndUnlocksStageOneWithAFreeBook()
	{
		Game game = Stage(0, GameMode.Tutorial);
		Assert.Equal("STAGE : TUTORIAL", game.Text("IntroStageText"));
		game.Run("touch 0 640 360", "frames 2", "release 0");
		// The expected texts come from TutorialUI's own description array, one per step.
		string[] steps = game.Find<TutorialLiberyV001>("TutorialUI").description;
		// Each of the five steps waits for ShowTutorial and taps the text away, then does what
		// that step asks.
		for (int step = 0; step < 5; step++)
		{
			Until(game, GameState.ShowTutorial, 600);
			Assert.Equal(steps[step], game.Text("TutorialText"));
			game.Run("touch 0 640 360", "frames 2", "release 0", "frames 90");
			// Steps 0 to 2 fight until Move; step 3 holds finger 1 at (120, 160) and step 4 at
			// (120, 360). Each is held until Move, or Victory after the last, and then released.
			if (step < 3) Fight(game, GameState.Move, 60);
			else game.Run(step == 3 ? "touch 1 120 160" : "touch 1 120 360");
			Until(game, step < 4 ? GameState.Move : GameState.Victory, 600);
			game.Run("release 1");
		}
		Result(game);
		// Finishing the tutorial saves unlockStage 0, and its result screen offers no AgainButton.
		Assert.Equal(0, game.SavedInt("PlayerInfo.xml", "unlockStage"));
		Assert.False(game.Active("AgainButton"));
		game.Run("click MainMenuButton");
		game.WaitForAd();
		game.Run("click AdsCloseButton", "frames 150");
		// Back in the menu after the ad, the notification grants the free book.
		Assert.Equal("YOUR REWARD 1 BOOK.", game.Text("NotificationDescription"));
	}

	[Fact]
	public void EndlessChangesSceneryEveryTenWavesAndKeepsTheBestWave()
	{
		Game game = Stage(0, GameMode.Endless);
		Start(game);
		GamePlayDirectorV001 director = game.Find<GamePlayDirectorV001>("Director");
		Material terrain = game.Find<EnvironmentControllerV001>("Environment").terrainMat;
		// Charged shots continue until wave 9, for at most 3000 steps, before the terrain colour
		// is noted.
		for (int i = 0; i < 3000 && director.GetCurrentWave < 9; i++) Step(game, 15);
		Color scenery = terrain.color;
		// Reaching wave 10 and waiting 70 more frames must change the terrain colour.
		for (int i = 0; i < 300 && director.GetCurrentWave < 10; i++) Step(game, 15);
		game.Run("frames 70");
		Assert.NotEqual(scenery, terrain.color);
		// With no more shots the run ends in Finish. The best wave, 10, and a time above 100 must
		// be on JalnovexFacebookAPI.Instance, and endlessSave must be set.
		Until(game, GameState.Finish, 6000);
		Assert.Equal(10, JalnovexFacebookAPI.Instance.userScoreWave);
		Assert.True(JalnovexFacebookAPI.Instance.userScoreTime > 100);
		Assert.True(SystemStageV001.endlessSave);
	}

	[Fact]
	public void WavesSpawnOnTheirPointsAndTheBossKeepsItsLaneUntilItsDeathEndsTheStage()
	{
		Game game = Stage(4, GameMode.Classic, "<exp>0</exp>", "<exp>37500</exp>");
		Dictionary<GameObject, int> seen = Track(game);
		// The log must hold four lines with "WaveData : 0 " and five with "WaveData : 1 ".
		Assert.Equal(4, Regex.Matches(game.Log.ToString(), "WaveData : 0 ").Count);
		Assert.Equal(5, Regex.Matches(game.Log.ToString(), "WaveData : 1 ").Count);
		// Values under 20 are monsters first seen in waves 0 and 1, and their lanes must be 1 to
		// 3.
		Assert.All(seen.Values.Where(v => v < 20), v => Assert.InRange(v % 10, 1, 3));
		// Values from 20 up are wave 2 and later. The first of them must be Boss001(Clone), no
		// later monster may share its wave and lane, and all must use lanes 1 to 4.
		KeyValuePair<GameObject, int>[] last = seen.Where(m => m.Value >= 20).ToArray();
		Assert.Equal("Boss001(Clone)", last[0].Key.name);
		Assert.All(last.Skip(1), m => Assert.NotEqual(last[0].Value, m.Value));
		Assert.All(last, m => Assert.InRange(m.Value % 10, 1, 4));
	}

	[Fact]
	public void TheBossGivesItsOrbGoldAndCardWhichAreSavedAndCountedOnTheNextLoad()
	{
		Game game = Stage(4, GameMode.Classic, "<exp>0</exp>", "<exp>37500</exp>");
		Track(game);
		Result(game);
		GameStatV001 stat = game.Find<GameStatV001>("Director");
		Assert.Equal("+1", game.Text("ResultOrb"));
		// Gold from the boss stage must reach at least 1000 + 200.
		Assert.True(stat.obtainedGold >= 1000 + 200);
		Assert.Equal("+" + stat.obtainedGold, game.Text("ResultGold"));
		// The texts command lists the visible texts, which must include CARD 0001 on CardText1,
		// while CardImage2 stays hidden.
		Assert.Contains("CardText1: CARD 0001", game.Run("texts"));
		Assert.False(game.Active("CardImage2"));
		Assert.Equal(1, game.SavedInt("PlayerInfo.xml", "orb"));
		// The saved havecard list must begin with 1.
		Assert.Matches("<havecard>\\s*<int>1</int>", game.Saved("PlayerInfo.xml"));
		// A second Game on the same data folder loads this save, and the archer's hp must then be
		// 90 + 20 × lv + 10, for example 200 at lv 5.
		Game again = new Game(game.Data);
		again.Run("frames 60");
		PlayerInfoV001 player = again.Find<PlayerInfoV001>("Director");
		Assert.Equal(90 + 20 * player.lv + 10, player.hp);
	}

	[Fact]
	public void SpawnVersionOneSpawnsOnAllLanesAndEndsItsWavesWithTheBoss()
	{
		// SpawnVersion is switched to Version1 before the stage is built.
		GameplayScene.SpawnVersion = SpawnControlV001.UseVersion.Version1;
		Game game = Stage(4, GameMode.Classic, "<exp>0</exp>", "<exp>37500</exp>");
		Dictionary<GameObject, int> seen = Track(game);
		// At least one monster must appear outside lane 2, and the boss must be first seen at wave
		// 2 or later.
		Assert.Contains(seen.Values, v => v % 10 != 2);
		Assert.Contains(seen, m => m.Key.name == "Boss001(Clone)" && m.Value >= 20);
		Assert.Equal("FinalWave2", game.Find<Image>("FinalWaveBanner").sprite.name);
		Result(game);
		// Winning stage index 4 saves unlockStage 5.
		Assert.Equal(5, game.SavedInt("PlayerInfo.xml", "unlockStage"));
	}

	[Fact]
	public void ChapterSceneryKeysMapAndMovingParts()
	{
		// Stage index 20 must show colorScene[2] with the Snow texture and a spot light.
		Game game = Stage(20);
		EnvironmentControllerV001 scenery = game.Find<EnvironmentControllerV001>("Environment");
		Assert.Equal(scenery.colorScene[2], scenery.terrainMat.color);
		Assert.Equal("Snow", scenery.terrainMat.mainTexture.name);
		Assert.True(game.Active("SpotLight(Clone)"));
		// The X key, after 70 frames, must bring the terrain colour's blue to colorScene[1]'s, to
		// 2 decimals.
		game.Run("key X", "frames 70");
		Assert.Equal(scenery.colorScene[1].b, scenery.terrainMat.color.b, 2);
		Transform windmill = game.Find<Transform>("Windmill");
		Quaternion turn = windmill.rotation;
		Transform ground = game.Find<Transform>("Field3(Clone)");
		float tilt = ground.rotation.eulerAngles.x;
		// The N key, after 30 frames, must change Field3's tilt and the windmill's rotation.
		game.Run("key N", "frames 30");
		Assert.NotEqual(tilt, ground.rotation.eulerAngles.x);
		Assert.NotEqual(turn, windmill.rotation);
		Start(game);
		// The D key, 120 frames into play, must leave the camera rotated.
		game.Run("frames 120", "key D", "frames 10");
		Assert.NotEqual(Quaternion.identity, game.Find<Transform>("MainCamera").rotation);
		// P then K must clear every enemy and write testscreen-0.png. Latin1 maps each byte to one
		// char, so the file must start with the PNG signature byte 0x89 followed by "PNG".
		game.Run("key P", "frames 2", "key K", "frames 1");
		Assert.Empty(Enemies());
		Assert.StartsWith("\u0089PNG", File.ReadAllText(Path.Combine(game.Data, "testscreen-0.png"), System.Text.Encoding.Latin1));
		// With PlaneMap set, scene 2 is loaded again. After N, Field3(Clone) must sit at z 47 (55
		// − 8), to 1 decimal.
		GameplayScene.PlaneMap = true;
		game.Run("scene 2", "frames 100", "key N", "frames 30");
		Assert.Equal(55 - 8, game.Find<Transform>("Field3(Clone)").position.z, 1);
		game.Run("frames 120");
		// The ground pieces, sorted by z, must be 40 apart, and the second one's EnvironmentDoV001
		// child must be rotated.
		Transform[] grounds = UnityHost.Objects.Where(o => o.GetComponent<EnviromentParentV001>() != null).Select(o => o.transform).OrderBy(t => t.position.z).ToArray();
		Assert.Equal(40, grounds[1].position.z - grounds[0].position.z, 1);
		Assert.NotEqual(Quaternion.identity, grounds[1].GetComponentInChildren<EnvironmentDoV001>().transform.rotation);
	}
}
