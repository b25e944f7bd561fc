/// <summary>
/// Outcome of a run; None is zero, the default value.
/// </summary>
public enum GameResult
{
	None = 0,
	Win,
	Lose
}
