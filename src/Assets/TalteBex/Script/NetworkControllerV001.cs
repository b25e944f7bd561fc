/*
 * Runs a first-in-first-out queue of named backend, Facebook and local-save commands one at a
 * time, through a Ready, Working and Finish state machine driven from Update. In Ready the head
 * command is dispatched with the shared NetworkResult, and Working polls that result. Success
 * removes the head and Finish clears the retry count, while Fail returns to Ready to retry the
 * same command. After maxTryConnect failures the OnlineFull path notifies the player and calls
 * failActionCallback, and OfflineFull processes nothing. Other scripts add commands by string and
 * watch query.Count to see when the queue has drained.
 */
using TalteBex;
using System.Collections.Generic;
using UnityEngine;

public class NetworkControllerV001 : MonoBehaviour
{
    public enum NetworkMode
    {
        OnlineFull, OnlineHalf, OfflineFull
    }

    public enum NetworkState
    {
        Ready, Working, Finish
    }

    public delegate void ActionCallback();

    /// <summary>
    /// Failures counted against this limit come from Fail results and from exceptions thrown while
    /// dispatching; once the count reaches 5, the queue stops dispatching.
    /// </summary>
    private const int maxTryConnect = 5;

    /// <summary>
    /// Set in Awake, so the last controller to wake becomes the instance.
    /// </summary>
    private static NetworkControllerV001 _instance;

    public static NetworkControllerV001 instance
    {
        get { return _instance; }
    }

    public NetworkMode mode;
    [SerializeField]
    private bool initializationfacebook;
    [SerializeField]
    private bool onetime;
    public ArcherParseHTTPRequest archerParse;
    public Allavia_FacebookManagerV001 facebookManager;
    public OfflinePlayerInfoDataV001 offlinePlayerInfo;
    public NotificationControlV001 notificationController;

    [HideInInspector]
    public bool begin = false;
    [HideInInspector]
    public List<string> query;
    private NetworkState networkState;
    private int currentTryConnect;
    /// <summary>
    /// One result object is reused for every command, so it is cleared with None after each Success
    /// or Fail before the next dispatch.
    /// </summary>
    private NetworkResult result;

    //----------------------------------------------------------------------
    public bool Onetime { set { onetime = value; } }

    //----------------------------------------------------------------------
    private void Awake()
    {
        _instance = this;
        result = new NetworkResult();
        query = new List<string>();
        if (initializationfacebook) query.Add("Initializationfacebook");
    }

    //----------------------------------------------------------------------
    private void Update()
    {
        NetworkUpdate();
    }

    //----------------------------------------------------------------------
    private void NetworkUpdate()
    {
        // NetworkMode.OfflineFull matches neither branch, so in that mode queued commands are
        // never processed.
        if (mode == NetworkMode.OnlineFull)
        {
            FullOnlineUpdate();
        }
        else if (mode == NetworkMode.OnlineHalf)
        {
            HalfOnlineUpdate();
        }
    }

    //----------------------------------------------------------------------
    private void FullOnlineUpdate()
    {
        if (networkState == NetworkState.Ready)
        {
            // An empty queue with tries under the limit does nothing, and the state stays Ready.
            if (query.Count > 0 && currentTryConnect < maxTryConnect)
            {
                ReadyStateUpdate();
            }
            else if (currentTryConnect >= maxTryConnect)
            {

                // Without onetime the count is left at the limit, so this notification and
                // failActionCallback repeat on every frame until ResetCurrentTry clears it.
                if (!onetime)
                {
                    if (!begin)
                        notificationController.ShowNotification(NotificationControlV001.NotifyType.MESSAGE_NETWORK_CONNECT_FAIL);
                    else
                        notificationController.ShowNotification(NotificationControlV001.NotifyType.MESSAGE_NETWORK_CONNECT_FAIL_DATA);
                    if (failActionCallback != null)
                        failActionCallback();
                }
                else
                {
                    // With onetime the failed command is given up: its result is cleared, the
                    // count is reset and the head is removed, so the next command gets a fresh 5
                    // tries.
                    result.None();
                    currentTryConnect = 0;
                    // The Count check matters because Clearquery can empty the list at any time.
                    if (query.Count > 0)
                        query.RemoveAt(0);
                    if (failActionCallback != null)
                        failActionCallback();
                }
            }
        }
        else if (networkState == NetworkState.Working)
        {
            WorkingStateUpdate();
        }
        else
        {
            FinishStateUpdate();
        }
    }

    //----------------------------------------------------------------------
    private void ReadyStateUpdate()
    {
        try
        {
            // Each branch hands the shared result to the callee, and WorkingStateUpdate then waits
            // on it. The string must match exactly, case included.
            if (query[0] == "IncrementAds")
            {
                archerParse.IncrementAds(result);
            }
            else if (query[0] == "GetAdsRandom")
            {
                archerParse.GetAdsRandom(result);
            }
            else if (query[0] == "CheckVersion")
            {
                archerParse.CheckVersion(result);
            }
            else if (query[0] == "CreateArcherGuest")
            {
                // A Facebook user ID is sent only when one is present and the SDK reports a login;
                // otherwise the call gets null in its place.
                if (JalnovexFacebookAPI.Instance.userProfileID != null && FB.IsLoggedIn)
                    archerParse.CreateArcherGuest(JalnovexFacebookAPI.Instance.userProfileID, result);
                else
                    archerParse.CreateArcherGuest(null, result);
            }
            else if (query[0] == "LoadArcherGuest")
            {
                if (JalnovexFacebookAPI.Instance.userProfileID != null && FB.IsLoggedIn)
                    archerParse.LoadArcherGuest(JalnovexFacebookAPI.Instance.userProfileID, result, delegate
                    {
                        if (loadActionCallback != null)
                            loadActionCallback();
                    });
                else
                    archerParse.LoadArcherGuest(null, result, delegate
                    {
                        if (loadActionCallback != null)
                            loadActionCallback();
                    });
            }
            else if (query[0] == "SaveArcherGuest")
            {
                if (JalnovexFacebookAPI.Instance.userProfileID != null && FB.IsLoggedIn)
                {
                    Debug.Log("Player");
                    archerParse.SaveArcherGuest(JalnovexFacebookAPI.Instance.userProfileID, result);
                }
                else
                {
                    Debug.Log("Guest");
                    archerParse.SaveArcherGuest(null, result);
                }
            }
            else if (query[0] == "LoginSID")
            {
                archerParse.LoginSID(JalnovexFacebookAPI.Instance.userProfileID, JalnovexFacebookAPI.Instance.userProfileName, result);
            }
            else if (query[0] == "LoadShareTime")
            {
                archerParse.LoadShareTime(JalnovexFacebookAPI.Instance.userProfileID, result);
            }
            else if (query[0] == "SaveShareTime")
            {
                archerParse.SaveShareTime(JalnovexFacebookAPI.Instance.userProfileID, result);
            }
            else if (query[0] == "IncrementShareTime")
            {
                archerParse.IncrementShareTime(JalnovexFacebookAPI.Instance.userProfileID, result);
            }
            else if (query[0] == "ResetShareTime")
            {
                archerParse.ResetShareTime(JalnovexFacebookAPI.Instance.userProfileID, result);
            }
            else if (query[0] == "Initializationfacebook")
            {
                facebookManager.Initialization(result);
            }
            else if (query[0] == "Loginfacebook")
            {
                facebookManager.LoginFacebook(result);
            }
            else if (query[0] == "Thisweek")
            {
                archerParse.Thisweek(result);
            }
            else if (query[0] == "Reportleaderboard")
            {
                archerParse.Reportleaderboard(JalnovexFacebookAPI.Instance.userProfileID, JalnovexFacebookAPI.Instance.userProfileName, JalnovexFacebookAPI.Instance.userScoreWave, JalnovexFacebookAPI.Instance.userScoreTime, JalnovexFacebookAPI.Instance.userMyWeekly, JalnovexFacebookAPI.Instance.userMyRank, result);
            }
            else if (query[0] == "Getleaderboardscore")
            {
                archerParse.Getleaderboardscore(result);
            }
            else if (query[0] == "Getleaderboardscore_player")
            {
                archerParse.Getleaderboardscore_player(JalnovexFacebookAPI.Instance.userProfileID,result);
            }
            // Reached only if the dispatch did not throw; the state then waits for the result.
            networkState = NetworkState.Working;
        }
        catch
        {
            // An exception leaves the state at Ready, so the same command is dispatched again next
            // frame, up to 5 attempts in all.
            if (currentTryConnect < maxTryConnect)
            {
                Debug.Log("TRY Connect");
                currentTryConnect++;
            }
        }
    }

    //----------------------------------------------------------------------
    private void HalfOnlineUpdate()
    {
        // Same cycle as FullOnlineUpdate, but at the limit it only shows
        // MESSAGE_NETWORK_CONNECT_FAIL each frame, with no fail callback and no onetime handling.
        if (networkState == NetworkState.Ready)
        {
            if (query.Count > 0 && currentTryConnect < maxTryConnect)
            {
                HalfReadyStateUpdate();
            }
            else if (currentTryConnect >= maxTryConnect)
            {
                notificationController.ShowNotification(NotificationControlV001.NotifyType.MESSAGE_NETWORK_CONNECT_FAIL);
            }
        }
        else if (networkState == NetworkState.Working)
        {
            WorkingStateUpdate();
        }
        else
        {
            FinishStateUpdate();
        }
    }

    //----------------------------------------------------------------------
    private void HalfReadyStateUpdate()
    {
        try
        {

            if (query[0] == "IncrementAds")
            {
                archerParse.IncrementAds(result);
            }
            else if (query[0] == "GetAdsRandom")
            {
                archerParse.GetAdsRandom(result);
            }
            else if (query[0] == "CheckVersion")
            {
                archerParse.CheckVersion(result);
            }
            else if (query[0] == "CreateArcherGuest")
            {
                if (JalnovexFacebookAPI.Instance.userProfileID != null && FB.IsLoggedIn)
                    archerParse.CreateArcherGuest(JalnovexFacebookAPI.Instance.userProfileID, result);
                else
                    archerParse.CreateArcherGuest(null, result);
            }
            else if (query[0] == "LoadArcherGuest")
            {
                // In this mode guest data comes from the local file. Create writes defaults if
                // none exist, then Load fills the player and marks the result Success at once, so
                // Working finishes on the next frame.
                offlinePlayerInfo.Create();
                offlinePlayerInfo.Load(result);
                if (loadActionCallback != null)
                    loadActionCallback();
            }
            else if (query[0] == "SaveArcherGuest")
            {
                // Save also marks the result Success before returning.
                offlinePlayerInfo.Save(result);
            }
            else if (query[0] == "LoginSID")
            {
                archerParse.LoginSID(JalnovexFacebookAPI.Instance.userProfileID, JalnovexFacebookAPI.Instance.userProfileName, result);
            }
            else if (query[0] == "LoadShareTime")
            {
                archerParse.LoadShareTime(JalnovexFacebookAPI.Instance.userProfileID, result);
            }
            else if (query[0] == "SaveShareTime")
            {
                archerParse.SaveShareTime(JalnovexFacebookAPI.Instance.userProfileID, result);
            }
            else if (query[0] == "IncrementShareTime")
            {
                archerParse.IncrementShareTime(JalnovexFacebookAPI.Instance.userProfileID, result);
            }
            else if (query[0] == "ResetShareTime")
            {
                archerParse.ResetShareTime(JalnovexFacebookAPI.Instance.userProfileID, result);
            }
            else if (query[0] == "Initializationfacebook")
            {
                facebookManager.Initialization(result);
            }
            else if (query[0] == "Loginfacebook")
            {
                facebookManager.LoginFacebook(result);
            }
            else if (query[0] == "Thisweek")
            {
                archerParse.Thisweek(result);
            }
            else if (query[0] == "Reportleaderboard")
            {
                archerParse.Reportleaderboard(JalnovexFacebookAPI.Instance.userProfileID, JalnovexFacebookAPI.Instance.userProfileName, JalnovexFacebookAPI.Instance.userScoreWave, JalnovexFacebookAPI.Instance.userScoreTime, JalnovexFacebookAPI.Instance.userMyWeekly, JalnovexFacebookAPI.Instance.userMyRank, result);
            }
            else if (query[0] == "Getleaderboardscore")
            {
                archerParse.Getleaderboardscore(result);
            }
            else if (query[0] == "Getleaderboardscore_player")
            {
                archerParse.Getleaderboardscore_player(JalnovexFacebookAPI.Instance.userProfileID, result);
            }
            networkState = NetworkState.Working;
        }
        catch
        {
            if (currentTryConnect < maxTryConnect)
            {
                Debug.Log("TRY Connect");
                currentTryConnect++;
            }
        }
    }

    //----------------------------------------------------------------------
    private void WorkingStateUpdate()
    {
        // Any other value, such as None, leaves the state at Working, and the result is checked
        // again next frame.
        if (result.result == Result.Success)
        {
            result.None();
            // Clearquery may have emptied the list meanwhile, hence the check before removing.
            if (query.Count > 0)
            {
                Debug.Log("Success : " + query[0]);
                query.RemoveAt(0);
            }
            networkState = NetworkState.Finish;
        }
        else if (result.result == Result.Fail)
        {
            result.None();
            // The failed command stays at the head and is retried from Ready; for example, three
            // Fail results leave currentTryConnect at 3, with two attempts left.
            currentTryConnect++;
            networkState = NetworkState.Ready;
        }
    }

    //----------------------------------------------------------------------
    private void FinishStateUpdate()
    {
        // Resetting here makes the try limit apply to each command, not to the whole queue.
        currentTryConnect = 0;
        networkState = NetworkState.Ready;
    }

    //----------------------------------------------------------------------
    public void Clearquery()
    {
        // Only the pending list and begin are reset. The state and the try count are left as they
        // are, so a command already in Working still completes or fails.
        query.Clear();
        begin = false;
    }

    //----------------------------------------------------------------------
    public void ResetCurrentTry()
    {
        // Needed to resume after the retry limit when onetime is off, since nothing else resets
        // the count in that case.
        currentTryConnect = 0;
    }

    //----------------------------------------------------------------------
    public bool Nowloading()
    {
        // True while anything is pending, including the command in flight, because the head is
        // removed only on success.
        if (query.Count > 0)
            return true;
        else
            return false;
    }

    //----------------------------------------------------------------------
    public void AddQuery(string getString)
    {
        // Same as adding to query directly: the command runs after all those already queued.
        query.Add(getString);
    }

    /// <summary>
    /// Invoked for LoadArcherGuest: in OnlineHalf right after the local load, and online through
    /// the delegate given to the backend call.
    /// </summary>
    public ActionCallback loadActionCallback;
    /// <summary>
    /// Invoked only by FullOnlineUpdate once the retry limit is reached.
    /// </summary>
    public ActionCallback failActionCallback;

    //----------------------------------------------------------------------
}
