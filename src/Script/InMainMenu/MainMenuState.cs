/// <summary>
/// Main menu states, in order FadeIn, Play, FadeOut.
/// </summary>
public enum MainMenuState
{
	FadeIn,
	Play,
	FadeOut
}
