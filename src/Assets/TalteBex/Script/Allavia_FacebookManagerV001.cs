/*
 * Handles Facebook through FB SDK callbacks. Both init and login end in LoadProfile, which stores
 * the user's id, name and picture on JalnovexFacebookAPI and reports through the NetworkResult. A
 * new login also queues named queries on NetworkControllerV001, loads the friend list and sets a
 * flag. Once nothing is loading, Update uses that flag to copy leaderboard scores onto friends and
 * refresh the panel. Sharing pays shareReward while the share count is under maxShareTime.
 */
using System.Collections.Generic;
using UnityEngine;

public class Allavia_FacebookManagerV001 : MonoBehaviour
{
	public NetworkControllerV001 networkController;
	public ArcherParseHTTPRequest archerParse;
	public NotificationControlV001 notificationControl;
	public LeaderBoardControllerV001 leaderBoard;
	public GameObject loginButton;
	public string shareURL = "https://play.google.com/store/apps/details?id=com.example.herofunfun.archery";
	public string inviteMessage = "Come and defend the lanes with me in Archers!";
	public int shareReward = 100;
	public int maxShareTime = 10;

	private bool loadLeaderboard;

	private void Update()
	{
		// The flag is cleared first, so the merge and refresh run once per login after the queued
		// queries finish.
		if (loadLeaderboard && !networkController.Nowloading())
		{
			loadLeaderboard = false;
			SetFriendScore();
			leaderBoard.RefreshPanal(true, true);
		}
	}

	public void Initialization(NetworkResult result)
	{
		FB.Init(delegate
		{
			// An existing session loads the profile without the login queries; with no session the
			// result succeeds at once.
			if (FB.IsLoggedIn)
				LoadProfile(result, false);
			else
				result.Success();
		});
	}

	public void LoginFacebook(NetworkResult result)
	{
		FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, delegate (FBResult login)
		{
			// A failed or cancelled login still reports Success, after showing notification 12 and
			// leaving the login button visible.
			if (login.Error != null || login.Cancelled)
			{
				FBLoginSuccess(false);
				notificationControl.ShowNotification(12);
				result.Success();
			}
			else
			{
				LoadProfile(result, true);
			}
		});
	}

	private void LoadProfile(NetworkResult result, bool login)
	{
		FB.API("/me", delegate (FBResult me)
		{
			if (me.Error != null)
			{
				// On a profile error the result fails, and no profile data or login queries
				// follow.
				result.Fail();
				return;
			}
			JalnovexFacebookAPI.Instance.userProfileID = me.ResultDictionary["id"] as string;
			JalnovexFacebookAPI.Instance.userProfileName = me.ResultDictionary["name"] as string;
			// The picture arrives in its own callback; Success is reported without waiting for it.
			FB.API("/me/picture", delegate (FBResult picture)
			{
				JalnovexFacebookAPI.Instance.userProfilePicture = picture.Texture;
			});
			if (login)
			{
				networkController.AddQuery("LoginSID");
				FBLoginSuccess(true);
			}
			result.Success();
		});
	}

	public void FBLoginSuccess(bool success)
	{
		loginButton.SetActive(!success);
		if (success)
		{
			if (SystemStageV001.endlessSave)
			{
				SystemStageV001.endlessSave = false;
				networkController.AddQuery("Reportleaderboard");
			}
			networkController.AddQuery("LoadShareTime");
			networkController.AddQuery("ResetShareTime");
			networkController.AddQuery("LoadShareTime");
			networkController.AddQuery("Getleaderboardscore");
			networkController.AddQuery("Getleaderboardscore_player");
			LoadFriends();
			loadLeaderboard = true;
		}
	}

	private void LoadFriends()
	{
		FB.API("/me/friends", delegate (FBResult friends)
		{
			// The list is cleared before the error check, so a failed request leaves it empty.
			JalnovexFacebookAPI.Instance.friendDataList.Clear();
			if (friends.Error != null)
				return;
			foreach (object item in (List<object>)friends.ResultDictionary["data"])
			{
				Dictionary<string, object> data = (Dictionary<string, object>)item;
				JalnovexFacebookAPI.FriendData friend = new JalnovexFacebookAPI.FriendData();
				friend.profileId = data["id"] as string;
				friend.profileName = data["name"] as string;
				// friend is declared inside the loop, so each callback sets the picture on its own
				// entry.
				FB.API("/" + friend.profileId + "/picture", delegate (FBResult picture)
				{
					friend.profilePicture = picture.Texture;
				});
				JalnovexFacebookAPI.Instance.friendDataList.Add(friend);
			}
		});
	}

	private void SetFriendScore()
	{
		foreach (JalnovexFacebookAPI.FriendData friend in JalnovexFacebookAPI.Instance.friendDataList)
		{
			// The sid, wave and time arrays are matched by index; a friend with no row keeps its
			// old scores.
			int index = System.Array.IndexOf(archerParse.GetLeaderboard_sid, friend.profileId);
			if (index >= 0)
			{
				friend.wave = archerParse.GetLeaderboard_wave[index];
				friend.time = archerParse.GetLeaderboard_time[index];
			}
		}
	}

	public void ShareFacebook()
	{
		FB.ShareLink(new System.Uri(shareURL), delegate (FBResult share)
		{
			if (share.Error != null)
			{
				notificationControl.ShowNotification(7);
			}
			else if (!share.Cancelled)
			{
				// The limit reads SystemSetingV001.shareTime; the increment is only queued here,
				// not applied.
				if (SystemSetingV001.shareTime < maxShareTime)
				{
					networkController.AddQuery("IncrementShareTime");
					notificationControl.GetMoney(shareReward);
				}
				else
				{
					notificationControl.ShowNotification(2);
				}
			}
		});
	}

	public void InviteFacebook()
	{
		FB.AppRequest(inviteMessage, delegate (FBResult invite)
		{
			if (invite.Error != null)
				notificationControl.ShowNotification(8);
		});
	}
}
