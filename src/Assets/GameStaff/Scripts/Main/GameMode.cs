/// <summary>
/// Play modes; StoryMode is another name for Classic and shares its value 0.
/// </summary>
public enum GameMode
{
	Classic,
	StoryMode = Classic,
	Endless,
	Tutorial
}
