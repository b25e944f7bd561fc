/*
 * Drives the game through scripted commands to check its online features end to end: saving a
 * player on the server and loading it elsewhere, retrying lost connections, login, sharing and its
 * daily limit, rewards, the friends leaderboard, the coin shop and result-screen ads. Each test
 * builds a Game, feeds it clicks and frame counts through Run, then asserts on scene objects, the
 * log, saved files, server replies or static settings. Server posts JSON to
 * ParseStandIn.ParseServer.FunctionsUrl plus a function name, either to seed data before a test or
 * to read back what the game stored.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class OnlineTests
{
	/// <summary>
	/// Every login is this one click; the tests follow it with 120 or more frames, or 30 where the
	/// login is expected to fail.
	/// </summary>
	const string Login = "click FacebookLoginButton";

	static string Server(string function, string json)
	{
		// Blocks on Result for both the post and the body read, so the call returns only after the
		// server has answered; the body comes back as raw text for Contains checks.
		using (HttpClient client = new HttpClient())
			return client.PostAsync(ParseStandIn.ParseServer.FunctionsUrl + function, new StringContent(json, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
	}

	static Game Full()
	{
		// The static mode is set first so it is already in place when the new Game is constructed.
		MainMenuScene.NetworkMode = NetworkControllerV001.NetworkMode.OnlineFull;
		return new Game();
	}

	[Fact]
	public void OnlineFullSavesThePlayerOnTheServerAndAnotherDeviceLoadsIt()
	{
		Game game = Full();
		game.Run("frames 60");
		// A fresh device starts with 20000 gold; the share click later adds 100.
		Assert.Equal(20000, game.Find<PlayerInfoV001>("Director").gold);
		game.Run("click LeaderboardButton", "frames 30", Login, "frames 120", "click ShareButton", "frames 10", "click NotificationRight", "frames 60");
		// In full online mode the guest save goes to the server, and the local PlayerInfo.xml must
		// stay empty.
		Assert.Contains("Success : SaveArcherGuest", game.Log.ToString());
		Assert.Equal("", game.Saved("PlayerInfo.xml"));

		// A second Game plays the part of another device: it must get 20100 gold, the item count,
		// both skill levels and the unlock stage from the server and must not show the load
		// screen.
		Game other = Full();
		other.Run("frames 90");
		PlayerInfoV001 player = other.Find<PlayerInfoV001>("Director");
		Assert.Equal(new[] { 20100, 5, 1, 1, -1 }, new[] { player.gold, player.haveItemID[0], player.skillLevel[0], player.skillLevel[1], player.unlockStage });
		Assert.False(other.Active("MenuLoadScreen"));
		Assert.Contains("already have user social", other.Log.ToString());
	}

	[Fact]
	public void LostServerIsRetriedFiveTimesThenTryAgainGoesOnAndAServerErrorIsAFailure()
	{
		Game game = Full();
		// With the server down, exactly five lines reading Failed must appear within 90 frames
		// before LOST CONNECTION is shown.
		game.Run("server down", "frames 90");
		Assert.Equal("LOST CONNECTION", game.Text("NotificationBanner"));
		Assert.Equal(5, game.Log.ToString().Split("\n").Count(l => l.Trim() == "Failed"));
		// Try again with the server back must close the notification and leave gold at 20000.
		game.Run("server up", "click NotificationRight", "frames 60");
		Assert.False(game.Active("Notification"));
		Assert.Equal(20000, game.Find<PlayerInfoV001>("Director").gold);

		// A LoginSID query queued by hand, with no sid from a login, fails as no sid five times
		// and ends on the same banner.
		game.Find<NetworkControllerV001>("Director").AddQuery("LoginSID");
		game.Run("frames 90");
		Assert.Equal("LOST CONNECTION", game.Text("NotificationBanner"));
		Assert.Equal(5, game.Log.ToString().Split("no sid").Length - 1);
	}

	[Fact]
	public void FacebookLoginFillsTheProfileAndInviteGoesThroughFB()
	{
		Game game = new Game();
		game.Run("frames 60", "click LeaderboardButton", "frames 30");
		// Before any login the leaderboard asks for one.
		Assert.Equal("PLEASE LOG IN FACEBOOK", game.Text("LeaderboardInfo"));
		game.Run(Login, "frames 120", "click InviteButton", "frames 5");
		Assert.Equal("Player One", JalnovexFacebookAPI.Instance.userProfileName);
		Assert.False(game.Active("FacebookLoginButton"));
		Assert.NotNull(game.Find<RawImage>("ProfilePicture").texture);
		// The invite click must raise FB.Invites to exactly 1 and open no notification.
		Assert.Equal(1, FB.Invites);
		Assert.False(game.Active("Notification"));
	}

	[Fact]
	public void WithoutLoginShareFailsAndAFailedLoginSaysSoUntilTryAgainLogsIn()
	{
		// With Program.FbId emptied, sharing shows LOST CONNECTION and records no share, and the
		// login click reports Login unsuccessful.
		Program.FbId = "";
		Game game = new Game();
		game.Run("frames 60", "click LeaderboardButton", "frames 30", "click ShareButton", "frames 5");
		Assert.Equal("LOST CONNECTION", game.Text("NotificationBanner"));
		Assert.Equal(0, FB.Shares);
		game.Run(Login, "frames 30");
		Assert.Equal("Login unsuccessful", game.Text("NotificationBanner"));
		Assert.True(game.Active("FacebookLoginButton"));
		// Setting FB.ProfileId before Try again lets the retried login succeed and hides both the
		// button and the notification.
		FB.ProfileId = "100001";
		game.Run("click NotificationRight", "frames 120");
		Assert.True(FB.IsLoggedIn);
		Assert.False(game.Active("FacebookLoginButton"));
		Assert.False(game.Active("Notification"));
	}

	[Fact]
	public void ShareTimesLoadSaveAndResetOnANewDayAndThisWeekComesFromTheServer()
	{
		Game game = new Game();
		// Seeds 10 shares dated yesterday; only the day of the month is sent, so after login
		// shareTime must reset to 0 and day must become today.
		Server("savesharetime", "{\"sid\":\"100001\",\"sharetime\":10,\"day\":" + DateTime.Now.AddDays(-1).Day + "}");
		game.Run("frames 60", "click LeaderboardButton", "frames 30", Login, "frames 120");
		Assert.Equal(0, SystemSetingV001.shareTime);
		Assert.Equal(DateTime.Now.Day, SystemSetingV001.day);

		NetworkControllerV001 network = game.Find<NetworkControllerV001>("Director");
		// Saves 10 shares, clears the local count, then loads it back along with this week's
		// number; the share click then meets the daily limit, showing the limit text and adding no
		// gold.
		SystemSetingV001.shareTime = 10;
		network.AddQuery("SaveShareTime");
		game.Run("frames 30");
		SystemSetingV001.shareTime = 0;
		network.AddQuery("LoadShareTime");
		network.AddQuery("Thisweek");
		game.Run("frames 30", "click ShareButton", "frames 5");
		Assert.Equal(10, SystemSetingV001.shareTime);
		Assert.Equal("YOU CAN RECIVE REWARD\n10 TIME PER DAY.", game.Text("NotificationDescription"));
		Assert.Equal(20000, game.Find<PlayerInfoV001>("Director").gold);
		// The week from the server must equal the ISO 8601 week of the current date.
		Assert.Equal(System.Globalization.ISOWeek.GetWeekOfYear(DateTime.Now), game.Find<ArcherParseHTTPRequest>("Director").GetThisweek);
	}

	[Fact]
	public void ShareRewardAndWeeklyRewardAddGoldAndSave()
	{
		Game game = new Game();
		game.Run("frames 60", "click LeaderboardButton", "frames 30", Login, "frames 120", "click ShareButton", "frames 30");
		Assert.Equal(1, FB.Shares);
		// One share pays 100 gold, the server count rises to 1, and the save after OK holds 20000
		// + 100 = 20100.
		Assert.Equal("YOUR REWARD 100 GOLD.", game.Text("NotificationDescription"));
		Assert.Contains("\"sharetime\":1", Server("loadsharetime", "{\"sid\":\"100001\"}"));
		game.Run("click NotificationRight", "frames 10");
		Assert.Equal(20100, game.SavedInt("PlayerInfo.xml", "gold"));

		// The weekly reward of 1000 gold and 5 orbs is saved as soon as it is shown, before OK is
		// clicked: 20100 + 1000 = 21100.
		game.Find<NotificationControlV001>("Director").ShowWeeklyReward(1000, 5);
		game.Run("frames 10");
		Assert.Equal("1000", game.Text("WeeklyRewardGold"));
		Assert.Equal("5", game.Text("WeeklyRewardOrb"));
		Assert.Equal(21100, game.SavedInt("PlayerInfo.xml", "gold"));
		Assert.Equal(5, game.SavedInt("PlayerInfo.xml", "orb"));
		game.Run("click WeeklyRewardOkButton");
		Assert.False(game.Active("WeeklyRewardWindow"));
	}

	[Fact]
	public void FriendsLeaderboardSortsByWaveThenTimeSharesRanksAndReportsMine()
	{
		Game game = new Game();
		// Bob ranks 1 on wave 12; on wave 10 the lower time ranks higher, so Player One at 40 is 2
		// while Ann and Cid tie at 50 and both get rank 3.
		Server("reportleaderboard", "{\"sid\":\"1\",\"sname\":\"Ann\",\"wave\":10,\"time\":50}");
		Server("reportleaderboard", "{\"sid\":\"2\",\"sname\":\"Bob\",\"wave\":12,\"time\":90}");
		Server("reportleaderboard", "{\"sid\":\"3\",\"sname\":\"Cid\",\"wave\":10,\"time\":50}");
		Server("reportleaderboard", "{\"sid\":\"100001\",\"sname\":\"Player One\",\"wave\":10,\"time\":40}");
		// Dee is a friend with no reported score and must show dashes.
		game.Run("friend 1 Ann", "friend 2 Bob", "friend 3 Cid", "friend 4 Dee", "frames 60", "click LeaderboardButton", "frames 30", Login, "frames 150");
		string[] rows = UnityHost.Objects.Where(o => o.activeInHierarchy && o.GetComponent<FreindContentV001>() != null).Select(o => string.Join(" ",
			o.GetComponentsInChildren<Text>().Select(t => t.text))).ToArray();
		// Rows are compared after sorting as strings, so the check does not depend on the screen
		// order of the tied rows; rows[4] starting with a dash checks that the unscored friend is
		// listed last.
		Assert.Equal(new[] { "- Dee - -", "1 Bob 12 90.00", "2 Player One 10 40.00", "3 Ann 10 50.00", "3 Cid 10 50.00" }, rows.OrderBy(r => r));
		Assert.StartsWith("-", rows[4]);
		Assert.Contains("\"myrank\":2", Server("getleaderboardscorewithid", "{\"sid\":\"100001\"}"));
	}

	[Fact]
	public void CoinShopConfirmsAsksTheStoreAndAddsCoinsOnlyWhenPaid()
	{
		Game game = new Game();
		// Confirming while UnityPurchasing.StandInPaid is not set fails the purchase and leaves
		// gold at 20000.
		game.Run("frames 60", "click ShopButton", "frames 30", "click BuyCoins30000Button");
		Assert.Contains("30000 Golds", game.Text("Popup_Msg"));
		game.Run("click Popup_Confirm_Btn", "frames 5");
		Assert.Equal("Product Purchase Failed", game.Text("Popup_Msg"));
		game.Run("click Popup_Ok_Btn", "frames 5");
		Assert.Null(game.Text("Popup_Msg"));
		Assert.Equal(20000, game.SavedInt("PlayerInfo.xml", "gold"));

		// Once paid, the same 30000 pack brings the save to 20000 + 30000 = 50000.
		UnityPurchasing.StandInPaid = true;
		game.Run("click BuyCoins30000Button", "click Popup_Confirm_Btn", "frames 5");
		Assert.Equal("Product Purchase Success", game.Text("Popup_Msg"));
		Assert.Equal(50000, game.SavedInt("PlayerInfo.xml", "gold"));
		game.Run("click RestorePurchasesButton");
		Assert.Contains("Not supported on this platform", game.Log.ToString());
	}

	/// <summary>
	/// Starts a stage in the given mode and taps to begin, presses P every ten frames while the
	/// current wave is below waves, then waits for Finish and taps past the result. Both loops are
	/// bounded, at 500 presses and 5000 frames, so a stage that never finishes cannot hang the
	/// test.
	/// </summary>
	static void Play(Game game, GameMode mode, int waves)
	{
		SystemStageV001.gameMode = mode;
		SystemStageV001.subState = 0;
		SystemStageV001.nextscene = 1;
		game.Run("scene 2", "frames 100", "touch 0 640 360", "frames 2", "release 0");
		for (int i = 0; i < 500 && game.Find<GamePlayDirectorV001>("Director").GetCurrentWave < waves && GamePlayDirectorV001.gameState != GameState.Finish; i++) game.Run("key P", "frames 10");
		for (int i = 0; i < 5000 && GamePlayDirectorV001.gameState != GameState.Finish; i++) game.Run("frames 1");
		game.Run("frames 90", "touch 0 640 360", "frames 2", "release 0", "frames 5");
	}

	[Fact]
	public void ResultShowsARandomAdFromTheServerAndWithoutOneGoesOnAtOnce()
	{
		Game game = new Game();
		// With the server down no ad comes back, so Next must go straight to Loading.
		game.Run("frames 60", "server down");
		Play(game, GameMode.Classic, 99);
		game.Run("click NextButton", "frames 3");
		Assert.True(game.Active("Loading"));

		game.Run("server up");
		// Passing 0 waves skips the P loop and only waits for Finish.
		Play(game, GameMode.Classic, 0);
		game.Run("click MainMenuButton");
		game.WaitForAd();
		// The shown ad must sit at local y 0 with a texture and count one view for its index, and
		// clicking it opens BaseUrl + ads/ + that index.
		Assert.Equal(0, game.Find<RectTransform>("AdsUI").localPosition.y);
		Assert.NotNull(game.Find<RawImage>("AdsImage").texture);
		ArcherParseHTTPRequest parse = game.Find<ArcherParseHTTPRequest>("Director");
		Assert.Equal(1, ParseStandIn.ParseServer.AdViews(parse.GetAdsIndex));
		game.Run("click AdsImage");
		Assert.Equal(ParseStandIn.ParseServer.BaseUrl + "ads/" + parse.GetAdsIndex, UnityHost.LastUrl);
		game.Run("click AdsCloseButton", "frames 100");
		Assert.True(game.Active("MenuButtons"));
	}

	[Fact]
	public void EndlessBestScoreIsKeptAndReportedToTheLeaderboard()
	{
		Game game = new Game();
		game.Run("frames 60", "click LeaderboardButton", "frames 30", Login, "frames 120");
		// The endless wave, which must be at least 2, must match the wave reached, reach the
		// server and head the friend list as rank 1.
		Play(game, GameMode.Endless, 2);
		int wave = JalnovexFacebookAPI.Instance.userScoreWave;
		Assert.Equal(game.Find<GamePlayDirectorV001>("Director").GetCurrentWave, wave);
		game.Run("click MainMenuButton");
		game.WaitForAd();
		game.Run("click AdsCloseButton", "frames 200");
		Assert.Contains("\"wave\":" + wave + ",", Server("getleaderboardscorewithid", "{\"sid\":\"100001\"}"));
		Assert.True(wave >= 2);
		Assert.Contains("1 Player One " + wave, string.Join(" ", UnityHost.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Text>() != null && o.name.StartsWith("Friend")).Select(o => o.GetComponent<Text>().text)));
	}
}
