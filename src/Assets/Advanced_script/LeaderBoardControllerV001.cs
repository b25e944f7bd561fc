/*
 * Builds a friends leaderboard out of prefab rows. RefreshPanal destroys the rows from the last
 * call, adds the player's own score to the friend list held by JalnovexFacebookAPI, sorts it and
 * spawns one row per entry, giving equal wave and time the same rank. For the player's own row it
 * can store the rank and queue a leaderboard report. Update keeps a status message current, and
 * that message is shown only when a refresh can't fill the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardControllerV001 : MonoBehaviour
{
  public delegate void ActionCallback();
  public delegate void ActionCallbackInt(int i);

  public int testNum;
  public GameObject friendPanal;
  public GameObject friendPrefab;
  public Text textInfo;
  public float padding;
  /// <summary>
  /// After GetFriend this is the same List object as JalnovexFacebookAPI.Instance.friendDataList,
  /// so the Add and Sort below change the shared list too.
  /// </summary>
  private List<JalnovexFacebookAPI.FriendData> playerDataList;
  private List<GameObject> friendContent;
  private int currentPicture;
  private int calRank;
  private int oldWave;
  private float oldTime;
  /// <summary>
  /// RemoveOldMe removes this entry from the shared list. It keeps its old value when GetFriend
  /// finds the player's entry already present.
  /// </summary>
  private JalnovexFacebookAPI.FriendData oldme;
  private void Update()
  {
    if (FB.IsLoggedIn)
    {
      if (!ArcherParseHTTPRequest.instance.GetOldversion)
      {
        textInfo.text = "LOADING...";
      }
      else
      {
        textInfo.text = "OLD VERSION PLEASE UPDATE NEW VERSION";
      }
    }
    else
    {
      textInfo.text = "PLEASE LOG IN FACEBOOK";
    }
  }

  private void GetFriend()
  {
    playerDataList = null;
    this.currentPicture = 0;
    JalnovexFacebookAPI.FriendData dataPlayerM = new JalnovexFacebookAPI.FriendData();
    dataPlayerM.profileId = JalnovexFacebookAPI.Instance.userProfileID;
    dataPlayerM.profileName = JalnovexFacebookAPI.Instance.userProfileName;
    dataPlayerM.profilePicture = JalnovexFacebookAPI.Instance.userProfilePicture;
    dataPlayerM.wave = JalnovexFacebookAPI.Instance.userScoreWave;
    dataPlayerM.time = JalnovexFacebookAPI.Instance.userScoreTime;
    this.playerDataList = JalnovexFacebookAPI.Instance.friendDataList;
    if (!this.playerDataList.Contains(dataPlayerM))
    {
      this.playerDataList.Add(dataPlayerM);
      this.oldme = dataPlayerM;
    }
  }

  private void SortFriend()
  {
    // Higher wave ranks first, and on equal waves the smaller time ranks first, e.g. (wave 12,
    // time 40) before (12, 55) before (10, 20).
    this.playerDataList.Sort((JalnovexFacebookAPI.FriendData x, JalnovexFacebookAPI.FriendData y) =>
    {
      if (y.wave != x.wave)
      {
        return y.wave.CompareTo(x.wave);
      }
      else
      {
        return x.time.CompareTo(y.time);
      }
    });
  }

  /// <summary>
  /// Called first in every RefreshPanal, even when the panel can't be filled, so old rows never
  /// stack up with new ones.
  /// </summary>
  private void CleanContent()
  {
    if (this.friendContent != null)
    {
      for (int i = 0; i < this.friendContent.Count; i++)
      {
        UnityEngine.Object.Destroy(this.friendContent[i]);
      }

      this.friendContent = null;
    }
  }

  public void RemoveOldMe()
  {
    JalnovexFacebookAPI.Instance.friendDataList.Remove(this.oldme);
  }
  public void RefreshPanal(bool loadComplete, bool updaterank, ActionCallback callback = null)
  {
    this.CleanContent();
    // Fills the panel only when logged in, the caller reports loading done and the version check
    // passed; otherwise the status text from Update is shown.
    if (FB.IsLoggedIn && loadComplete && !ArcherParseHTTPRequest.instance.GetOldversion)
    {
      textInfo.gameObject.SetActive(false);
      this.GetFriend();
      this.SortFriend();
      this.calRank = 0;
      this.friendContent = new List<UnityEngine.GameObject>();
      // Row height is 138.2 plus padding, with one extra padding at the end: padding 10 and 3
      // entries give 148.2 * 3 + 10 = 454.6.
      friendPanal.GetComponent<RectTransform>().sizeDelta = new Vector2(friendPanal.GetComponent<RectTransform>().sizeDelta.x, ((138.2f + padding) * playerDataList.Count) + padding);
      for (int i = 0; i < this.playerDataList.Count; i++)
      {
        // Dense ranking: the rank rises only when wave or time differs from the previous row, so
        // scores (10,5), (10,5), (8,3) get ranks 1, 1, 2.
        if (i > 0)
        {
          if (this.playerDataList[i].wave == this.playerDataList[i - 1].wave)
          {
            if (this.playerDataList[i].time == this.playerDataList[i - 1].time)
            {
              Debug.Log("SameScore");
            }
            else
            {

              Debug.Log("Plus1 :" + i + ":  :" + (i - 1) + ":");
              this.calRank++;
            }
          }
          else
          {
            Debug.Log("Plus2");
            this.calRank++;
          }
        }
        else
        {
          Debug.Log("Plus3");
          calRank++;
        }
        GameObject friend = Instantiate(friendPrefab);
        friend.transform.SetParent(friendPanal.transform);
        friend.transform.localScale = new Vector3(1, 1, 1);
        // Rows stack downward one row height apart: with padding 10, row 0 sits at y -10 and row 1
        // at y -158.2.
        friend.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -padding + ((138.2f + padding) * -i), 0);
        friend.transform.localPosition = new Vector3(friend.transform.localPosition.x, friend.transform.localPosition.y, 0);
        // A zero wave or time is shown as -1 for rank, wave and time, though calRank still counts
        // the row.
        if (this.playerDataList[i].wave != 0 && this.playerDataList[i].time != 0)
        {
          friend.GetComponent<FreindContentV001>().RefreshContent(this.calRank, this.playerDataList[i].profilePicture, this.playerDataList[i].profileName, this.playerDataList[i].wave, this.playerDataList[i].time);
        }
        else
        {
          friend.GetComponent<FreindContentV001>().RefreshContent(-1, this.playerDataList[i].profilePicture, this.playerDataList[i].profileName, -1, -1);
        }
        if (this.calRank == 1)
        {
          if (this.playerDataList[i].wave != 0)
          {
            friend.GetComponent<Image>().color = Color.red;
          }
        }
        // Only the player's own row may store the rank and queue the Reportleaderboard query, and
        // only when updaterank is set.
        if (this.playerDataList[i].Equals(oldme))
        {
          if (updaterank)
          {
            JalnovexFacebookAPI.Instance.userMyRank = this.calRank;
            NetworkControllerV001.instance.AddQuery("Reportleaderboard");//Report Score To ArcherLeaderboard
          }
          Debug.Log("My Rank is " + this.calRank);
        }
        Debug.Log("Name : " + this.playerDataList[i].profileName + " Index : " + i + " Wave : " + this.playerDataList[i].wave + " Time : " + this.playerDataList[i].time.ToString("N2"));
        this.friendContent.Add(friend);
      }
      Debug.Log("Leader Board Refresh!");

      // The callback runs only after a successful fill.
      if (callback != null)
      {
        callback();
      }
    }
    else
    {
      textInfo.gameObject.SetActive(true);
    }
  }
}
