/*
 * Downloads an ad image, shows it on this object's RawImage if it has one, and holds a navigation
 * choice until the ad has been shown. Ad work waits on the shared NetworkControllerV001 queue: the
 * download starts on the first frame the queue is empty. Opening a loaded ad queues "IncrementAds"
 * before the ad panel is moved into view. Coroutines are started and stopped by name from Update,
 * using two lists that other methods add names to.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AdsControlV001 : MonoBehaviour
{
    public delegate void ActionCallback();

    public static int adsNum;
    private const float loadeverytime_duration = 1.0f;
    public GameObject adsUI;
    public ResultGetV001 resultGet;
    public NotificationControlV001 notificationControl;
    private ArcherParseHTTPRequest archerParseHTTPRequest;
    public NetworkControllerV001 networkController;

    private Texture ads;
    private string adsURL;

    private int actionID;

    private bool startLoad;
    private bool openAds;
    private bool loadAdsComplete;
    private float loadeverytime_timer;

    private List<string> startCoroutineList;
    private List<string> stopCoroutineList;

    private void Awake()
    {
        // Integer Random.Range excludes its upper bound, so adsNum is 1, 2 or 3.
        adsNum = Random.Range(1,4);
        startCoroutineList = new List<string>();
        stopCoroutineList = new List<string>();
        // Both lookups need a GameObject tagged "Director" that carries these components; the
        // network controller set in the Inspector is replaced here.
        archerParseHTTPRequest = GameObject.FindGameObjectWithTag("Director").GetComponent<ArcherParseHTTPRequest>();
        networkController = GameObject.FindGameObjectWithTag("Director").GetComponent<NetworkControllerV001>();
    }

    private void Update()
    {
        for (int i = 0; i < startCoroutineList.Count; i++)
        {
            StartCoroutine(startCoroutineList[i]);
            startCoroutineList.RemoveAt(i);
        }
        for (int i = 0; i < stopCoroutineList.Count; i++)
        {
            StopCoroutine(stopCoroutineList[i]);
            stopCoroutineList.RemoveAt(i);
        }

        // Ad loading and display wait until no network command is pending.
        if (networkController.query.Count == 0)
        {
            if (!startLoad)
            {
                startLoad = true;
                LoadAds();
            }
            
            if (openAds)
            {
                // Moving the panel to local origin is how the ad is shown; it happens once the
                // queued "IncrementAds" has left the queue.
                adsUI.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
    }

    public void RandomAds(AdsControlV001.ActionCallback callback = null)
    {
        Debug.Log("RandomBegin");
        networkController.query.Add("GetAdsRandom");
    }

    private void LoadAds(AdsControlV001.ActionCallback callback = null)
    {
        Debug.Log("RandomEnd");
        startCoroutineList.Add("DownloadAds");
        if (callback != null)
            callback();
    }

    private IEnumerator DownloadAds()
    {
        WWW www = new WWW(archerParseHTTPRequest.GetAdsImageURL);
        Debug.Log("ADS Loading");
        yield return www;
        Debug.Log("Done!");
        if (www.error != null)
        {
            Debug.Log("Error");
            // A failed download retries through DownloadAgain after loadeverytime_duration (1
            // second), with no limit on attempts.
            startCoroutineList.Add("DownloadAgain");
        }
        else
        {
            Debug.Log("Sucress");
            // Once this is set, OpenAds shows the ad; until then OpenAds goes straight to
            // DoAction.
            loadAdsComplete = true;
            ads = www.texture;
            if (GetComponent<RawImage>() != null)
            {
                GetComponent<RawImage>().texture = ads;
            }
        }
    }

    private IEnumerator DownloadAgain()
    {
        yield return new WaitForSeconds(loadeverytime_duration);
        startCoroutineList.Add("DownloadAds");
    }

    public void OpenUrl()
    {
        Application.OpenURL(archerParseHTTPRequest.GetAdsURL);
    }

    public void OpenAds(int id)
    {
        // The id is kept so DoAction can run it later, after the ad has been shown.
        actionID = id;
        if (loadAdsComplete)
        {
            networkController.query.Add("IncrementAds");
            openAds = true;
        }
        else
        {
            DoAction();
        }
    }

    public void DoAction()
    {
        // 0 goes to the main menu, 1 to the next stage and 2 replays this stage; any other id does
        // nothing.
        if (actionID == 0)
        {
            resultGet.ToMainMenu();
        }
        else if (actionID == 1)
        {
            resultGet.ToNextStage();
        }
        else if (actionID == 2)
        {
            resultGet.ToThisStage();
        }
    }
}
