/*
 * Creates the game's prefabs in code and registers each under the Resources path the game loads it
 * from. Register builds the effect prefabs, five arrow kinds, ten monsters, five big monsters and
 * seven bosses, each with stats set from its id. It also registers background, ground and
 * land-texture assets for five stages and the ItemCard text. The static fields hold prefabs that
 * GameplayScene.Build reads, so Register has to run before that builder.
 */
using UnityEngine;

// Every prefab and Resources path the game loads: blank art, monsters with their stats, arrows, particles, scenery and the card table.
public static class GameAssets
{
	public static readonly string[] LandTexture = { "Grass", "Sand", "Snow", "Rock", "Lava" };
	public static GameObject Arrow, PowerArrow, StatusArrow, LaneArrow, ArrowRain, Particle, Tap, Freeze, Poison, SpotLight;

	public static void Register()
	{
		// Particle must be set before the MakeArrow calls below, because MakeArrow copies the
		// current value of Particle into each arrow.
		Particle = Prefab("Particle");
		Tap = Prefab("Tap");
		Freeze = Prefab("FreezeEffect");
		Poison = Prefab("PoisonEffect");
		SpotLight = Prefab("SpotLight");
		SpotLight.AddComponent<Light>();
		Arrow = MakeArrow("Arrow");
		PowerArrow = MakeArrow("PowerArrow");
		StatusArrow = MakeArrow("StatusArrow");
		LaneArrow = MakeArrow("LaneArrow");
		ArrowRain = MakeArrow("ArrowRain");

		// monsters 1-10 (two a chapter; the second freezes or poisons the archer), big monsters 1-5, bosses 1-7 with their items
		for (int id = 1; id <= 10; id++)
		{
			// For example, id 3 gives hp 220, atk 16, def 10, speed 46, gold 20, exp 40 and radius
			// 20. Ids 2, 6 and 10 freeze; ids 4 and 8 poison for 5 with damage 6 and 10.
			EnemyStatV001 stat = Enemy("SetMonster/Monster", id, 100 + 60 * (id - 1), 8 + 4 * (id - 1), 5 * (id - 1), 40 + 2 * id, 10 + 5 * (id - 1), 20 + 10 * (id - 1), 20);
			if (id % 4 == 0) stat.statusAliment = new StatusAlimentsData { statusAliment = StatusAliments.Poison, statusLongTime = 5, statusDmg = 2 + id };
			if (id % 4 == 2) stat.statusAliment = new StatusAlimentsData { statusAliment = StatusAliments.Freeze, statusLongTime = 3 };
		}
		// Id 2, for example, gives hp 800, atk 50, def 20, speed 30, gold 100, exp 200 and radius
		// 30.
		for (int id = 1; id <= 5; id++) Enemy("SetBigMonster/BigMonster", id, 400 * id, 20 + 15 * id, 10 * id, 30, 50 * id, 100 * id, 30);
		for (int id = 1; id <= 7; id++)
		{
			// Boss 3, for example, gives hp 3000, atk 90, def 45, speed 25, gold 600, exp 1200 and
			// radius 40.
			EnemyStatV001 boss = Enemy("SetBoss/Boss", id, 1000 * id, 30 + 20 * id, 15 * id, 25, 200 * id, 400 * id, 40);
			boss.boss = true;
			// the boss's items, as the intro announces them (orb 1, gold 1000), and card n for boss n
			ItemStatV001 item = boss.gameObject.AddComponent<ItemStatV001>();
			item.orb = 1;
			item.gold = 1000;
			// There are thirty card slots, matching the player's thirty haveCard entries, and boss
			// n sets slot n - 1 only.
			item.cardType = new bool[30];
			item.cardType[id - 1] = true;
		}

		for (int c = 1; c <= 5; c++)
		{
			UnityHost.RegisterResource("NewBG/Stage" + c + "/Mountains", Prefab("Mountains" + c));
			UnityHost.RegisterResource("NewBG/Stage" + c + "/Sky", Prefab("Sky" + c));
			UnityHost.RegisterResource("NewGround/Stage" + c + "/Field", Ground("Field" + c));
			UnityHost.RegisterResource("NewGround/Stage" + c + "/Village", Ground("Village" + c));
		}
		foreach (string land in LandTexture) UnityHost.RegisterResource("Texture/Ground/" + land, new Texture2D(1, 1) { name = land });

		// The text is read from a manifest resource in the assembly that holds PlayerInfoV001. The
		// using block disposes the reader once it has been read.
		using (var reader = new System.IO.StreamReader(typeof(PlayerInfoV001).Assembly.GetManifestResourceStream("Assets/Resources/ItemCard.txt")))
			UnityHost.RegisterResource("ItemCard", new TextAsset(reader.ReadToEnd()) { name = "ItemCard" });
	}

	public static GameObject Prefab(string name, GameObject parent = null)
	{
		GameObject go = UnityHost.CreatePrefab(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static GameObject MakeArrow(string name)
	{
		GameObject arrow = Prefab(name);
		arrow.AddComponent<ArrowStatV001>().speed = 60;
		arrow.AddComponent<ArrowViewV001>().speedScale = 10;
		ArrowBehaviourV001 behaviour = arrow.AddComponent<ArrowBehaviourV001>();
		behaviour.particleFullCharge = Particle;
		behaviour.bornEffect = arrow.transform;
		arrow.AddComponent<Collider>().radius = 10;
		return arrow;
	}

	static EnemyStatV001 Enemy(string path, int id, float hp, float atk, float def, float speed, int gold, int exp, float radius)
	{
		// The name is the part after the first slash plus a three-digit id, so
		// ("SetMonster/Monster", 7) gives "Monster007", registered as "SetMonster/Monster007".
		string name = path.Substring(path.IndexOf('/') + 1) + id.ToString("000");
		GameObject enemy = Prefab(name);
		enemy.tag = "Enemy";
		EnemyStatV001 stat = enemy.AddComponent<EnemyStatV001>();
		stat.hp = hp;
		stat.atk = atk;
		stat.def = def;
		stat.speed = speed;
		stat.delayAttack = 1.5f;
		stat.gold = gold;
		stat.exp = exp;
		enemy.AddComponent<EnemyControllerV001>();
		enemy.AddComponent<Collider>().radius = radius;
		UnityHost.RegisterResource(path + id.ToString("000"), enemy);
		return stat;
	}

	// a ground piece: trees that face the camera and grow in, a turning windmill, a swaying flag, a sparkle
	static GameObject Ground(string name)
	{
		GameObject ground = Prefab(name);
		ground.AddComponent<EnviromentParentV001>();
		// Trees sit at x -300, 0 and 300, each 10 deeper than the last. Only the middle tree (i ==
		// 1) gets awayActive.
		for (int i = 0; i < 3; i++)
		{
			GameObject tree = Prefab("Tree", ground);
			tree.transform.localPosition = new Vector3(-300 + 300 * i, 100, 20 + 10 * i);
			tree.AddComponent<EnvironmentDoV001>().awayActive = i == 1;
			tree.AddComponent<DoScaleBornV001>().inTime = 0.5f;
		}
		RotateObjectV001 windmill = Prefab("Windmill", ground).AddComponent<RotateObjectV001>();
		windmill.z = true;
		windmill.speed = 45;
		EnviromentRotateV001 flag = Prefab("Flag", ground).AddComponent<EnviromentRotateV001>();
		flag.from = new Vector3(0, 0, -10);
		flag.to = new Vector3(0, 0, 10);
		flag.loopDuration = 2;
		flag.reverse = true;
		GameObject sparkle = Prefab("Sparkle", ground);
		sparkle.AddComponent<SpriteAnimationV001>().spriteRenderer = new[] { sparkle.AddComponent<SpriteRenderer>() };
		return ground;
	}
}
