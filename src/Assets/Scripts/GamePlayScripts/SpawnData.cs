/// <summary>
/// Serializable wave tables: each wave holds a duration, a monster count, a spawn-point number,
/// monster entries with rates, big monsters by index, and a boss.
/// </summary>
[System.Serializable]
public class SpawnData {
	public WaveDataItem[] WaveData;
}

[System.Serializable]
public class WaveDataItem {
	public float longTimeInWave;
	public int monsterInWave;
	public int canSpawnManyPoint;
	public SpawnMonsterItem[] monster;
	public SpawnBigMonsterItem[] bigmonster;
	public SpawnMonsterItem boss;
}

[System.Serializable]
public class SpawnMonsterItem {
	public int monsterID;
	public int rate;
}

[System.Serializable]
public class SpawnBigMonsterItem {
	public int monsterID;
	public int index;
}
