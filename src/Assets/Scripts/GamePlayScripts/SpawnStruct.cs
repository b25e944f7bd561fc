/// <summary>
/// Serializable wave timings, monster ids with rates and a boss id; here rate is a float, not an
/// int as in SpawnData.
/// </summary>
[System.Serializable]
public class SpawnStruct {
	public WaveStorageItem[] WaveStorage;
	public SpawnStructMonster[] monster;
	public int bossID;
}

[System.Serializable]
public class WaveStorageItem {
	public float longTimeInWave;
	public int monsterInWave;
}

[System.Serializable]
public class SpawnStructMonster {
	public int monsterID;
	public float rate;
}
