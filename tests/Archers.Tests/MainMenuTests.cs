using Xunit;

public class MainMenuTests
{
	[Fact]
	public void FirstStartCreatesTheGuestAndASecondStartLoadsIt()
	{
		Game game = new Game();
		game.Run("frames 60");
		Assert.False(game.Active("MenuLoadScreen"));
		Assert.Equal(20000, game.SavedInt("PlayerInfo.xml", "gold"));
		Assert.Equal(5, game.SavedInt("PlayerInfo.xml", "haveitemid0"));
		Assert.Equal(-1, game.SavedInt("PlayerInfo.xml", "unlockStage"));
		Assert.Contains("Success : CreateArcherGuest", game.Log.ToString());

		System.IO.File.WriteAllText(System.IO.Path.Combine(game.Data, "PlayerInfo.xml"), game.Saved("PlayerInfo.xml").Replace("<gold>20000</gold>", "<gold>1234</gold>"));
		Game again = new Game(game.Data);
		again.Run("frames 60");
		Assert.Equal(1234, again.Find<PlayerInfoV001>("Director").gold);
	}
}
