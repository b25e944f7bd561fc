/*
 * Checks gameplay rules by starting a Classic stage and then driving components directly or
 * through touches: damage against defence with criticals and status effects, lane choice from a
 * sideways drag, potion use with stock and cooldown, level and stats from an edited save, and
 * settings and offline data written and read back. Play builds a game, lets an optional callback
 * change saved data after the menu has loaded, then enters scene 2 and taps to start. Spawned
 * loads a monster prefab and overwrites its stats, so each damage figure can be worked out in
 * advance.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RulesTests
{
	static Game Play(System.Action<Game> beforeStage = null)
	{
		Game game = new Game();
		game.Run("frames 60");
		// The callback runs after the first 60 frames and before the stage loads, so the stage
		// sees any edited save.
		if (beforeStage != null) beforeStage(game);
		SystemStageV001.gameMode = GameMode.Classic;
		SystemStageV001.subState = 0;
		SystemStageV001.nextscene = 1;
		game.Run("scene 2", "frames 60", "touch 0 640 360", "frames 2", "release 0", "frames 60");
		return game;
	}

	static GameObject Spawned(string path, float atk, float def, StatusAliments aliment)
	{
		GameObject go = Object.Instantiate(Resources.Load(path) as GameObject);
		EnemyStatV001 stat = go.GetComponent<EnemyStatV001>();
		stat.hp = 1000;
		stat.atk = atk;
		stat.def = def;
		stat.statusAliment = new StatusAlimentsData { statusAliment = aliment, statusLongTime = 3 };
		return go;
	}

	[Fact]
	public void DamageGoesAgainstDefenceWithCriticalsAndStatus()
	{
		Game game = Play();
		ControlDamageV001 damage = game.Find<ControlDamageV001>("Director");
		ArcherStatV001 archer = game.Find<ArcherStatV001>("Archer");
		ArcherControllerV001 control = game.Find<ArcherControllerV001>("Archer");
		GameObject enemy = Spawned("SetMonster/Monster001", 0, 100, StatusAliments.None);
		GameObject arrow = Object.Instantiate(GameAssets.Arrow);
		ArrowStatV001 arrowStat = arrow.GetComponent<ArrowStatV001>();
		arrowStat.atk = 100;
		arrowStat.swingAtk = 0;
		archer.CriRate = 0;
		// Arrow atk 100 against def 100 with no swing and CriRate 0 removes 50 of the 1000 HP;
		// with CriRate 100 the next hit removes 100, leaving 850, and applies no status.
		damage.TakeDamage(arrow, enemy);
		Assert.Equal(950, enemy.GetComponent<EnemyStatV001>().hp, 3);
		archer.CriRate = 100;
		damage.TakeDamage(arrow, enemy);
		Assert.Equal(850, enemy.GetComponent<EnemyStatV001>().hp, 3);
		Assert.Equal(StatusAliments.None, enemy.GetComponent<EnemyControllerV001>().statusAliment.statusAliment);

		// Adding SkillId1V001 makes the hit apply Poison carrying the arrow's statusAtk 7 and
		// statusLongTime 4.
		arrow.AddComponent<SkillId1V001>();
		arrowStat.statusAtk = 7;
		arrowStat.statusLongTime = 4;
		damage.TakeDamage(arrow, enemy);
		StatusAlimentsData status = enemy.GetComponent<EnemyControllerV001>().statusAliment;
		Assert.Equal(StatusAliments.Poison, status.statusAliment);
		Assert.Equal(7, status.statusDmg);
		Assert.Equal(4, status.statusLongTime);

		archer.HP = 1000;
		archer.DEF = 25;
		GameObject plain = Spawned("SetMonster/Monster001", 100, 0, StatusAliments.None);
		GameObject freezer = Spawned("SetMonster/Monster002", 100, 0, StatusAliments.Freeze);
		control.listStatusAliment.Clear();
		// A monster with atk 100 against archer DEF 25 takes 80 HP, 1000 to 920, and one with no
		// aliment adds nothing to the status list.
		damage.TakeDamage(plain, archer.gameObject);
		Assert.Equal(920, archer.HP, 3);
		Assert.Empty(control.listStatusAliment);
		// Two freeze hits take 160 more, down to 760, yet leave a single Freeze entry.
		damage.TakeDamage(freezer, archer.gameObject);
		damage.TakeDamage(freezer, archer.gameObject);
		Assert.Equal(760, archer.HP, 3);
		Assert.Equal(StatusAliments.Freeze, Assert.Single(control.listStatusAliment).statusAliment);
	}

	[Fact]
	public void DragSidewaysPicksTheNearestLaneWithinTheOuterLanes()
	{
		Game game = Play();
		FindTargetV001 find = game.Find<FindTargetV001>("Archer");
		LaneLiberyV001 lanes = game.Find<LaneLiberyV001>("SpawnControl");
		// The archer starts in lane 2.
		Assert.Equal(2, find.GetPointInLane);
		// After a 15-frame hold at x 1040, moving to 1160 selects lane 3 and targets that lane's
		// first entry; 1640 then gives lane 4, 1520 gives 3, and a return to 1160 gives 0.
		game.Run("touch 0 1040 200", "frames 15", "move 0 1160 200", "frames 3");
		Assert.Equal(3, find.GetPointInLane);
		Assert.Same(lanes.lane[3].FirstOrDefault(), find.target);
		game.Run("move 0 1640 200", "frames 3");
		Assert.Equal(4, find.GetPointInLane);
		game.Run("move 0 1520 200", "frames 3");
		Assert.Equal(3, find.GetPointInLane);
		game.Run("move 0 1160 200", "frames 3");
		Assert.Equal(0, find.GetPointInLane);
	}

	[Fact]
	public void PotionHealsOnlyWithStockAndAfterItsCooldown()
	{
		Game game = Play();
		ArcherStatV001 archer = game.Find<ArcherStatV001>("Archer");
		PlayerInfoV001 player = game.Find<PlayerInfoV001>("PlayerInfo");
		archer.HP = 10;
		// A tap at x 120 heals 30% of maxHp and takes one potion from both the player and the
		// archer stock, leaving 4.
		game.Run("touch 1 120 360", "frames 3", "release 1", "frames 2");
		Assert.Equal(10 + archer.maxHp * 0.3f, archer.HP, 2);
		Assert.Equal(4, player.haveItemID[0]);
		Assert.Equal(4, archer.haveItemID[0]);
		// A second tap right away uses nothing.
		game.Run("touch 1 120 360", "frames 3", "release 1", "frames 2");
		Assert.Equal(4, player.haveItemID[0]);
		player.haveItemID[0] = archer.haveItemID[0] = 0;
		archer.HP = 50;
		// With no stock, even after 150 frames, a tap heals nothing; with one left it heals and
		// empties the stock.
		game.Run("frames 150", "touch 1 120 360", "frames 3", "release 1", "frames 2");
		Assert.Equal(50, archer.HP, 2);
		player.haveItemID[0] = archer.haveItemID[0] = 1;
		game.Run("touch 1 120 360", "frames 3", "release 1", "frames 2");
		Assert.Equal(0, player.haveItemID[0]);
		Assert.Equal(50 + archer.maxHp * 0.3f, archer.HP, 2);
	}

	[Fact]
	public void ExpAndCardsGiveLevelAndStatsOnceAcrossLoads()
	{
		// The Regex count argument rewrites only the first six <int>0</int> values to 2, while
		// atkPlus becomes 5 and exp 2600.
		Game game = Play(g => File.WriteAllText(Path.Combine(g.Data, "PlayerInfo.xml"), new Regex("<int>0</int>").Replace(g.Saved("PlayerInfo.xml"), "<int>2</int>", 6).Replace("<atkPlus>0</atkPlus>", "<atkPlus>5</atkPlus>")
			.Replace("<exp>0</exp>", "<exp>2600</exp>")));
		PlayerInfoV001 player = game.Find<PlayerInfoV001>("PlayerInfo");
		ArcherStatV001 archer = game.Find<ArcherStatV001>("Archer");
		// 2600 exp gives level 3 with 100 remaining toward 1900, and archer ATK 89 is player.atk
		// 84 plus the edited atkPlus 5.
		Assert.Equal(3, player.lv);
		Assert.Equal(100, player.remainingExp);
		Assert.Equal(1900, player.nextLv);
		Assert.Equal(160, player.hp);
		Assert.Equal(84, player.atk);
		Assert.Equal(21, player.def);
		Assert.Equal(16, player.crirate);
		Assert.Equal(2, player.goldrate);
		Assert.Equal(89, archer.ATK);
	}

	[Fact]
	public void SettingsAndTheOfflineSaveAreWrittenAndReadBack()
	{
		Game game = new Game();
		game.Run("frames 60", "click MusicButton");
		Assert.Contains("<setSoundMusic>false</setSoundMusic>", game.Saved("Setting.xml"));
		// The static is set back to true before the reload, so reading false shows it came from
		// Setting.xml.
		SystemSetingV001.setSoundMusic = true;
		Game again = new Game(game.Data);
		again.Run("frames 60");
		Assert.False(SystemSetingV001.setSoundMusic);
		float volume;
		// Music off leaves the mixer's Master at -80.
		again.Find<SettingUpdateV001>("Settings").music.GetFloat("Master", out volume);
		Assert.Equal(-80, volume);

		PlayerInfoV001 player = again.Find<PlayerInfoV001>("Director");
		player.exp = 1200;
		player.unlockStage = 7;
		player.skillLevel[3] = 2;
		player.haveItemID[0] = 9;
		player.haveCard[29] = 1;
		// Saves offline data, then a third game on the same Data folder must read back each field;
		// 1200 exp gives level 2, clearStage is 6 against unlockStage 7, and crirate comes out 18.
		OfflinePlayerInfoDataV001.instance.Save(new NetworkResult());
		Game third = new Game(game.Data);
		third.Run("frames 60");
		player = third.Find<PlayerInfoV001>("Director");
		Assert.Equal(new[] { 1200, 7, 2, 9, 1, 2 }, new[] { player.exp, player.unlockStage, player.skillLevel[3], player.haveItemID[0], player.haveCard[29], player.lv });
		Assert.Equal(6, SystemSetingV001.clearStage);
		Assert.Equal(18, player.crirate);
	}
}
