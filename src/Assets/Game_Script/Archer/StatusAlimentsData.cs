/// <summary>
/// Status effect kinds, and one active effect with its timers, duration and tick damage.
/// </summary>
public enum StatusAliments
{
	None,
	Freeze,
	Poison
}

[System.Serializable]
public struct StatusAlimentsData
{
	public StatusAliments statusAliment;
	public float statusTimer;
	public float statusLongTime;
	public float statusDmg;
	public float statusDmgTimer;
}
