/*
 * Drives the main menu through Game with clicks by object name, key presses and host commands that
 * take the server or internet up or down. It checks notices, panel positions and the saved
 * PlayerInfo.xml and Setting.xml. Panels are checked by their RectTransform's local x through X,
 * button sprites through Sprite and mixer volumes through Master. Several tests set static flags
 * on SystemSetingV001 before making a Game. Progress restarts on a rewritten save to begin at a
 * chosen stage and gold.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void FirstStartCreatesTheGuestAndASecondStartLoadsIt()
	{
		Game game = new Game();
		game.Run("frames 60");
		Assert.False(game.Active("MenuLoadScreen"));
		// A first start on an empty folder must save a guest with 20000 gold, 5 of item 0 and
		// unlockStage -1.
		Assert.Equal(20000, game.SavedInt("PlayerInfo.xml", "gold"));
		Assert.Equal(5, game.SavedInt("PlayerInfo.xml", "haveitemid0"));
		Assert.Equal(-1, game.SavedInt("PlayerInfo.xml", "unlockStage"));
		Assert.Contains("Success : CreateArcherGuest", game.Log.ToString());

		// Gold is rewritten in the file and the game started again on the same folder, so the 1234
		// read back shows the second start loads the file.
		System.IO.File.WriteAllText(System.IO.Path.Combine(game.Data, "PlayerInfo.xml"), game.Saved("PlayerInfo.xml").Replace("<gold>20000</gold>", "<gold>1234</gold>"));
		Game again = new Game(game.Data);
		again.Run("frames 60");
		Assert.Equal(1234, again.Find<PlayerInfoV001>("Director").gold);
	}

	[Fact]
	public void NoServerGivesLostConnectionAndTryAgainLoadsTheGuest()
	{
		Game game = new Game();
		// With the server down before the first frame, the start must show LOST CONNECTION and
		// keep the load screen; no save is written, so Saved gives an empty string.
		game.Run("server down", "frames 60");
		Assert.Equal("LOST CONNECTION", game.Text("NotificationBanner"));
		Assert.Equal("TRY AGAIN", game.Text("NotificationRightText"));
		Assert.True(game.Active("MenuLoadScreen"));
		Assert.Equal("", game.Saved("PlayerInfo.xml"));
		// Bringing the server up and clicking the right button, TRY AGAIN, must finish the start
		// and write the guest.
		game.Run("server up", "click NotificationRight", "frames 60");
		Assert.False(game.Active("Notification"));
		Assert.False(game.Active("MenuLoadScreen"));
		Assert.Equal(20000, game.SavedInt("PlayerInfo.xml", "gold"));
	}

	[Fact]
	public void OldVersionAndMaintenanceShowTheirNotices()
	{
		Game game = new Game();
		// Server version 9 must give OLDER VERSION with both buttons shown.
		game.Run("server version 9", "frames 60");
		Assert.Equal("OLDER VERSION", game.Text("NotificationBanner"));
		Assert.Equal("OK", game.Text("NotificationRightText"));
		Assert.True(game.Active("NotificationLeft"));

		game = new Game();
		// Version 8 with a maintenance message must give SERVER MAINTENANCE with the message as
		// the description, and the load screen stays.
		game.Run("server version 8", "server maintenance BACK AT NOON", "frames 60");
		Assert.Equal("SERVER MAINTENANCE", game.Text("NotificationBanner"));
		Assert.Equal("BACK AT NOON", game.Text("NotificationDescription"));
		Assert.True(game.Active("MenuLoadScreen"));
	}

	[Fact]
	public void MenuButtonsSlideTheScreensAndEscapeAsksToExit()
	{
		// The static tutorial flag is cleared first so that Play does not open the menu tutorial,
		// which the tutorial test below shows it otherwise does.
		SystemSetingV001.tutorial = false;
		Game game = new Game();
		game.Run("frames 60", "click PlayButton", "frames 60");
		// An open panel sits at its own x, while a closed one sits at -2000 or 2000.
		Assert.Equal(300, X(game, "ModePanel"));
		Assert.Equal(-2000, X(game, "SubmenuPanel"));
		game.Run("click ClassicButton", "frames 60");
		Assert.Equal(-150, X(game, "StagePanel"));
		Assert.Equal(2000, X(game, "ModePanel"));
		game.Run("click StageBackButton", "frames 60", "click ModeBackButton", "frames 60");
		Assert.Equal(-300, X(game, "SubmenuPanel"));
		Assert.Equal(-2000, X(game, "StagePanel"));

		game.Run("click StatusTab");
		Assert.True(game.Active("StatusPanel"));
		Assert.False(game.Active("CharacterPanel"));
		game.Run("click ShopButton", "frames 60");
		Assert.Equal(0, X(game, "CoinShopPanel"));
		game.Run("click ShopCloseButton", "frames 60");
		Assert.Equal(-2000, X(game, "CoinShopPanel"));
		game.Run("click SettingButton", "frames 30");
		// Opening settings must slide SoundEffectButton below local y -200.
		Assert.True(game.Find<RectTransform>("SoundEffectButton").localPosition.y < -200);

		// Escape must ask ARE YOU SURE?, and CANCEL on the right button must close the
		// notification.
		game.Run("key Escape", "frames 3");
		Assert.Equal("ARE YOU SURE?", game.Text("NotificationBanner"));
		Assert.Equal("CANCEL", game.Text("NotificationRightText"));
		game.Run("click NotificationRight", "frames 3");
		Assert.False(game.Active("Notification"));
	}

	[Fact]
	public void AnOpenStageStartsTheGameplayAndALockedOneDoesNothing()
	{
		// With unlockStage 1, clicking StageButton3 must do nothing and leave StagePanel at -150,
		// while StageButton2 loads stage index 1 through the loading screen.
		Game game = Progress(1, 20000);
		game.Run("frames 60", "click PlayButton", "frames 60", "click ClassicButton", "frames 60", "click StageButton3", "frames 60");
		Assert.Equal(-150, X(game, "StagePanel"));
		game.Run("click StageButton2", "frames 30");
		Assert.True(game.Active("Loading"));
		game.Run("frames 60");
		Assert.True(game.Active("GameCanvas"));
		Assert.Equal(GameMode.Classic, SystemStageV001.gameMode);
		Assert.Equal(1, SystemStageV001.subState);
	}

	[Fact]
	public void TutorialAndEndlessStartTheirModes()
	{
		SystemSetingV001.tutorial = false;
		Game game = new Game();
		game.Run("frames 60", "click PlayButton", "frames 60", "click ClassicButton", "frames 60", "click TutorialStageButton", "frames 90");
		Assert.True(game.Active("GameCanvas"));
		Assert.Equal(GameMode.Tutorial, SystemStageV001.gameMode);

		// A new Game on the same folder must reach Endless through its own panel and start button.
		game = new Game(game.Data);
		game.Run("frames 60", "click PlayButton", "frames 60", "click EndlessButton", "frames 60");
		Assert.Equal(0, X(game, "EndlessPanel"));
		game.Run("click EndlessStartButton", "frames 90");
		Assert.True(game.Active("GameCanvas"));
		Assert.Equal(GameMode.Endless, SystemStageV001.gameMode);
	}

	[Fact]
	public void StageButtonsShowLockedOpenAndClearedByTheProgress()
	{
		// With unlockStage 12, chapter 2 must show buttons 1 and 2 cleared, button 3 (2-3) open
		// and button 4 locked, which fits ten stages a chapter.
		Game game = Progress(12, 20000);
		game.Run("frames 60", "click PlayButton", "frames 60", "click ClassicButton", "frames 60");
		Assert.Equal("STAGE 1", game.Text("StageBanner"));
		Assert.Equal("StageClear", Sprite(game, "StageButton10"));
		Assert.True(game.Active("TutorialStageButton"));
		game.Run("click NextChapterButton", "frames 2");
		Assert.Equal("STAGE 2", game.Text("StageBanner"));
		Assert.Equal("2-3", game.Text("StageButton3Text"));
		Assert.Equal("StageClear", Sprite(game, "StageButton2"));
		Assert.Equal("StageOpen", Sprite(game, "StageButton3"));
		Assert.Equal("StageLock", Sprite(game, "StageButton4"));
		Assert.False(game.Active("TutorialStageButton"));
		// Two clicks back from chapter 2 must land on chapter 5, so the chapters wrap around, and
		// that chapter's first button is locked.
		game.Run("click PreviousChapterButton", "click PreviousChapterButton", "frames 2");
		Assert.Equal("STAGE 5", game.Text("StageBanner"));
		Assert.Equal("StageLock", Sprite(game, "StageButton1"));
	}

	[Fact]
	public void BuyingABookTakesTheGoldAndRaisesOneStat()
	{
		SystemSetingV001.tutorial = false;
		Game game = new Game();
		// A new guest's 20000 gold buys one book, which must leave 0.
		game.Run("frames 60", "click StatusTab", "click BuyBookButton", "frames 30");
		Assert.Equal(0, X(game, "BuyBookPanel"));
		game.Run("click BuyBookConfirmButton", "frames 150");
		Assert.Equal(0, game.SavedInt("PlayerInfo.xml", "gold"));
		int hp = game.SavedInt("PlayerInfo.xml", "hpPlus"), atk = game.SavedInt("PlayerInfo.xml", "atkPlus"), def = game.SavedInt("PlayerInfo.xml", "defPlus");
		// Exactly one of hpPlus, atkPlus and defPlus must rise, by 1 to 10 in all, and hpPlus only
		// by an even amount.
		Assert.InRange(hp + atk + def, 1, 10);
		Assert.True(hp % 2 == 0 && (hp == 0 ? 1 : 0) + (atk == 0 ? 1 : 0) + (def == 0 ? 1 : 0) == 2);
		Assert.Equal("+" + (hp + atk + def), game.Text("BookResultValue"));
		Assert.Equal(0, X(game, "BookResultPanel"));
	}

	[Fact]
	public void TheFreeBookCostsNothingAndTooLittleGoldOpensNotEnough()
	{
		// Progress(-1, 19999) leaves the player one gold short of the 20000 that the test above
		// spends on a book.
		Game game = Progress(-1, 19999);
		// getBook, set before the frames run, must show CONGRATULATION at the menu start and give
		// a book without touching the 19999 gold.
		SystemSetingV001.getBook = true;
		game.Run("frames 60");
		Assert.Equal("CONGRATULATION", game.Text("NotificationBanner"));
		game.Run("click NotificationRight", "frames 150");
		Assert.Equal(19999, game.SavedInt("PlayerInfo.xml", "gold"));
		Assert.NotEqual(0, game.SavedInt("PlayerInfo.xml", "hpPlus") + game.SavedInt("PlayerInfo.xml", "atkPlus") + game.SavedInt("PlayerInfo.xml", "defPlus"));
		// A paid buy must then open NotEnoughGoldPanel at x 0, while BuyBookPanel stays at 2000.
		game.Run("click BookResultOkButton", "frames 30", "click StatusTab", "click BuyBookButton", "frames 30");
		Assert.Equal(0, X(game, "NotEnoughGoldPanel"));
		Assert.Equal(2000, X(game, "BuyBookPanel"));
	}

	[Fact]
	public void SoundButtonsSwitchTheMixersAndSaveTheChoice()
	{
		Game game = new Game();
		game.Run("frames 60", "click SettingButton", "frames 30", "click MusicButton", "frames 2");
		// A muted mixer's Master must read -80 and an unmuted one 0.
		Assert.Equal(-80, Master(game, "music"));
		Assert.Equal(0, Master(game, "sfx"));
		Assert.Contains("<setSoundMusic>false</setSoundMusic>", game.Saved("Setting.xml"));
		// Clicking both buttons swaps which mixer is muted, and Setting.xml must record the
		// effects choice.
		game.Run("click SoundEffectButton", "click MusicButton", "frames 2");
		Assert.Equal(0, Master(game, "music"));
		Assert.Equal(-80, Master(game, "sfx"));
		Assert.Contains("<setSoundEffect>false</setSoundEffect>", game.Saved("Setting.xml"));
	}

	[Fact]
	public void SettingsSavedAreReadBackOnTheNextStart()
	{
		Game game = new Game();
		// Visiting Play once must save mainmenuTutorial false. The static flags are then forced
		// back to true, so the second Game can only get false values by reading Setting.xml.
		game.Run("frames 60", "click SettingButton", "frames 30", "click MusicButton", "click PlayButton", "frames 60");
		Assert.Contains("<mainmenuTutorial>false</mainmenuTutorial>", game.Saved("Setting.xml"));
		SystemSetingV001.setSoundMusic = SystemSetingV001.tutorial = true;
		game = new Game(game.Data);
		game.Run("frames 60");
		Assert.Equal(-80, Master(game, "music"));
		game.Run("click PlayButton", "frames 60");
		Assert.False(game.Active("TutorialBG"));
		Assert.Equal(300, X(game, "ModePanel"));
	}

	[Fact]
	public void MenuTutorialWalksItsSixStepsAndReturnsToTheMainScreen()
	{
		Game game = new Game();
		game.Run("frames 60", "click PlayButton", "frames 60");
		Assert.True(game.Active("TutorialBG"));
		Assert.Equal(0, X(game, "TutorialPanel"));
		Assert.Equal("THIS IS PEI PEI, YOUR ARCHER.", game.Text("TutorialDescription"));
		// The first Next must reach STATUS UPGRADE and open StatusPanel.
		game.Run("click TutorialNextButton", "frames 2");
		Assert.Equal("STATUS UPGRADE", game.Text("TutorialIconText"));
		Assert.True(game.Active("StatusPanel"));
		// From there three Nexts and one Back must land on the gallery text.
		game.Run("click TutorialNextButton", "click TutorialNextButton", "click TutorialNextButton", "click TutorialBackButton", "frames 2");
		Assert.Equal("YOUR CARDS ARE KEPT IN THE GALLERY.", game.Text("TutorialDescription"));
		// Two more Nexts must reach TutorialFinish, and the last Next must end the tutorial and
		// bring back the submenu.
		game.Run("click TutorialNextButton", "frames 2", "click TutorialNextButton", "frames 2");
		Assert.True(game.Active("TutorialFinish"));
		game.Run("click TutorialNextButton", "frames 60");
		Assert.False(game.Active("TutorialBG"));
		Assert.Equal(-300, X(game, "SubmenuPanel"));
		Assert.Equal(-2000, X(game, "TutorialPanel"));
	}

	[Fact]
	public void AScreenNeedingTheInternetShowsTheNoticeUntilTryAgainFindsIt()
	{
		Game game = new Game();
		game.Run("internet down", "frames 60", "click LeaderboardButton", "frames 30");
		Assert.True(game.Active("InternetNotice"));
		Assert.Equal(-2000, X(game, "LeaderboardPanel"));
		// TryAgainButton while the internet is still down must keep the notice.
		game.Run("click TryAgainButton");
		Assert.True(game.Active("InternetNotice"));
		// After "internet up" the notice must clear, and the leaderboard opens at x -200 asking
		// for a Facebook log in.
		game.Run("internet up", "click TryAgainButton", "click LeaderboardButton", "frames 60");
		Assert.False(game.Active("InternetNotice"));
		Assert.Equal(-200, X(game, "LeaderboardPanel"));
		Assert.Equal("PLEASE LOG IN FACEBOOK", game.Text("LeaderboardInfo"));
	}

	[Fact]
	public void ExitOnTheInternetNoticeEndsTheProgram()
	{
		// Host.dll is run as its own dotnet process on a fresh temp data folder with the internet
		// down, and commands go through its standard input.
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true };
		start.ArgumentList.Add(Path.Combine(System.AppContext.BaseDirectory, "Host.dll"));
		foreach (string a in new[] { "--data", Path.Combine(Path.GetTempPath(), "archers-" + System.Guid.NewGuid().ToString("N")), "--internet", "down" }) start.ArgumentList.Add(a);
		Process host = Process.Start(start);
		host.StandardInput.WriteLine("frames 60\nclick LeaderboardButton\nclick ExitButton");
		// Closing standard input ends the command stream; the host must exit within 30 s with a
		// non-zero exit code.
		host.StandardInput.Close();
		Assert.True(host.WaitForExit(30000));
		Assert.NotEqual(0, host.ExitCode);
	}

	[Fact]
	public void VersionTextAndTheNetworkLoadScreenAfterOneAndAHalfSeconds()
	{
		Game game = new Game();
		// With the server down, the network load screen must still be hidden at frame 40 and show
		// LOADING... by frame 50.
		game.Run("server down", "frames 40");
		Assert.Equal("Version 1.0.8", game.Text("VersionText"));
		Assert.False(game.Active("NetworkLoadScreen"));
		game.Run("frames 10");
		Assert.Equal("LOADING...", game.Text("NetworkLoadText"));
		game.Run("server up", "click NotificationRight", "frames 60");
		Assert.False(game.Active("NetworkLoadScreen"));
	}

	/// <summary>
	/// Makes a guest save, rewrites its unlockStage and gold, and clears the static tutorial flag.
	/// It returns a new Game started on that folder. The Replace calls only match a fresh guest's
	/// -1 and 20000.
	/// </summary>
	static Game Progress(int unlockStage, int gold)
	{
		Game game = new Game();
		game.Run("frames 60");
		File.WriteAllText(Path.Combine(game.Data, "PlayerInfo.xml"), game.Saved("PlayerInfo.xml").Replace("<unlockStage>-1</unlockStage>", "<unlockStage>" + unlockStage + "</unlockStage>").Replace("<gold>20000</gold>", "<gold>" + gold + "</gold>"));
		SystemSetingV001.tutorial = false;
		return new Game(game.Data);
	}

	static float X(Game game, string name)
	{
		// Find takes the last object with the name, so the newest copy of a panel is measured.
		return game.Find<RectTransform>(name).localPosition.x;
	}

	static string Sprite(Game game, string name)
	{
		return game.Find<Image>(name).sprite.name;
	}

	/// <summary>
	/// Reads the exposed "Master" value from the music or the sfx mixer on the Settings object.
	/// </summary>
	static float Master(Game game, string mixer)
	{
		SettingUpdateV001 setting = game.Find<SettingUpdateV001>("Settings");
		float value;
		(mixer == "music" ? setting.music : setting.sfx).GetFloat("Master", out value);
		// The value is returned whether or not GetFloat found the parameter.
		return value;
	}
}
