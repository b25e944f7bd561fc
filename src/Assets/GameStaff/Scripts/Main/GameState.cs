/// <summary>
/// Named states, with Check at value 0 and ShowTutorial last at 10.
/// </summary>
public enum GameState
{
	Check,
	Intro,
	ToPlay,
	Play,
	Pause,
	Move,
	Victory,
	Ads,
	Result,
	Finish,
	ShowTutorial
}
