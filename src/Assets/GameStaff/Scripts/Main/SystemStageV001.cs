/// <summary>
/// Static values shared across scenes without an instance; when endlessSave is set, the next
/// successful Facebook login queues "Reportleaderboard" and clears it.
/// </summary>
public static class SystemStageV001 {
	public static GameMode gameMode = GameMode.Classic;
	public static int subState = 0;
	public static int currentTutorial = 0;
	public static int maxLane = 5;
	public static bool isPlay = false;
	public static int maxState = 49;
	public static int nextscene = 0;
	public static bool endlessSave = false;
}
