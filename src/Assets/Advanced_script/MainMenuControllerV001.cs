/*
 * Animates the main menu between screens. Each screen in MainMenuLiberyV001.menuIndexList has a
 * left and a right group of RectTransforms that slide between an off-screen x and each element's
 * stored position from MyRectLocalPosV001. SetTo, SetToNotFade and SetToAndCheckInternet request a
 * transition only while finish is true. PlayUpdate then runs SetScreen every frame, first sliding
 * the current screen out and then the target in. On the main scene, Update first runs a staged
 * load that waits for the network query list to empty before any animation starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
 

public class MainMenuControllerV001 : MonoBehaviour {
  public bool main;
  public bool isplayActive;

  /// <summary>
  /// Amount added per second to the lerp progress of the element moving on each side, so one
  /// element takes about 1/speedSet seconds, e.g. 0.25 s at 4.
  /// </summary>
  public float speedSet;
  /// <summary>
  /// Alpha change per second of the fade overlay.
  /// </summary>
  public float speedFade;
  /// <summary>
  /// Off-screen x: left elements park at -limitScreen, right ones at +limitScreen.
  /// </summary>
  public float limitScreen;

  public ArcherParseHTTPRequest archerParseHTTPRequest;
  public NetworkControllerV001 networkController;

  public Allavia_FacebookManagerV001 faceManeger;
  public GameObject notification;
  public NotificationControlV001 notificationControl;
  public PlayerInfoV001 playerInfo;
  public MyInventoryV001 inventory;
  public GameObject loadInGame;


  MainMenuState mainmenuState;

  MainMenuLiberyV001 mainmenuLibery;

  /// <summary>
  /// index is the requested screen; currentIndex is the screen on show, and it changes to index
  /// only when its slide-out ends.
  /// </summary>
  int index;
  int currentIndex;

  enum MainMenuState
  {
    FadeIn,
    Play,
    FadeOut,
  }

  /// <summary>
  /// setTo true means the running phase is a slide-out; finish true means the phase ended and a new
  /// request is accepted.
  /// </summary>
  bool setTo;
  bool finish;

  /// <summary>
  /// Number of elements per side already done in the current phase; rateLeft and rateRight hold the
  /// lerp progress of the element now moving.
  /// </summary>
  int currentLeft;
  int currentRight;

  float rateLeft;
  float rateRight;

  /// <summary>
  /// Loading stage on the main scene: 0 queues the queries, 1 waits for them, and 2 or more lets
  /// the menu animate.
  /// </summary>
  int load = 0;

  /// <summary>
  /// Sets the overlay direction on screens other than 0: darken toward 0.8 alpha when true, fade
  /// out when false.
  /// </summary>
  bool isfade;

  /// <summary>
  /// True between phases; SetTo calls made while it is false are ignored.
  /// </summary>
  public bool GetFinish
  {
    get
    {
      return finish;
    }
  }

  void Awake()
  {
    if (main)
    {
      loadInGame.SetActive(true);
    }


  }
  void Start()
  {
    // Slides and fades advance by Time.deltaTime, which stays 0 while timeScale is 0, so this
    // keeps them moving if an earlier scene paused time.
    Time.timeScale = 1;
    // Nothing in this class assigns another state, so PlayUpdate is the branch Update runs.
    mainmenuState = MainMenuState.Play;
    mainmenuLibery = this.gameObject.GetComponent<MainMenuLiberyV001>();
    currentLeft = 0;
    currentRight = 0;
    finish = false;
    setTo = false;
    currentIndex = 0;
    index = 0;
    isfade = true;

    // Coming back from play opens screen 1 instead of 0.
    if (isplayActive && SystemStageV001.isPlay)
    {
      currentIndex = 1;
      index = 1;
    }

    // Parks every element off-screen so the first slide-in starts from outside; finish is false
    // here, so the first PlayUpdate slides screen index in.
    ResetScreen();
    SetTo(index);
  }

  void Update()
  {
    if (main)
    {
      // Queues the guest and version queries once, then the next branch waits until
      // networkController has emptied its query list.
      if (load == 0)
      {
        SystemSetingV001.Load();
        networkController.query.Add("CreateArcherGuest");
        networkController.query.Add("CheckVersion");
        networkController.query.Add("LoadArcherGuest");
        load++;
      }
      else if (load == 1)
      {
        if (networkController.query.Count == 0)
        {
          // Runs once the queries are gone: refresh player info, call
          // faceManeger.FBLoginSuccess(true) if already logged in, hide the loading overlay, and
          // show notification 3 if getBook was set, clearing that flag.
          playerInfo.GetAllCardStatus();
          playerInfo.RefreshValue();
          if (FB.IsLoggedIn)
          {
            faceManeger.FBLoginSuccess(true);

          }
          loadInGame.SetActive(false);
          if (SystemSetingV001.getBook)
          {
            SystemSetingV001.getBook = false;
            notificationControl.ShowNotification(3);
          }
          load++;
          Debug.Log("Load : " + load);
        }
      }
      else if (index == 0 || index == 1)
      {
        // Escape opens notification 10, but only after loading finished and while index is 0 or 1.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
          notificationControl.ShowNotification(10);
        }
      }
    }
    // On the main scene, menu animation waits until load reaches 2; other scenes animate at once.
    if (!main || load >= 2)
    {
      if (mainmenuState == MainMenuState.FadeIn)
      {
        FadeInUpdate();
      }
      else if (mainmenuState == MainMenuState.Play)
      {
        PlayUpdate();
      }
      else if (mainmenuState == MainMenuState.FadeOut)
      {
        FadeOutUpdate();
      }
    }

  }

  void FadeInUpdate()
  {

  }



  /// <summary>
  /// One transition takes several frames: SetScreen slides out (setTo true) until finish is set,
  /// the next frame clears setTo and finish, and SetScreen then slides index in until finish again.
  /// FadeBG follows currentIndex, so the overlay changes only once the slide-out ends.
  /// </summary>
  void PlayUpdate()
  {
    if (!finish)
      SetScreen(setTo, index);
    else
    {
      if (setTo)
      {
        setTo = false;
        finish = false;
      }
    }
    FadeBG(currentIndex);
  }

  void FadeOutUpdate()
  {

  }
  /// <summary>
  /// The slide-out moves the current screen's elements from last to first and ends by switching
  /// currentIndex to indexIn. The slide-in moves indexIn's elements from first to last and calls
  /// SetAnimation as each arrives. Both sides advance in parallel, and a phase ends when both
  /// counts reach their array lengths.
  /// </summary>
  void SetScreen(bool turn, int indexIn)
  {
    if (turn)
    {
      if (currentLeft < mainmenuLibery.menuIndexList[currentIndex].leftSide.Length)
      {
        int dumCurrentLeft = mainmenuLibery.menuIndexList[currentIndex].leftSide.Length - 1 - currentLeft;
        rateLeft += speedSet * Time.deltaTime;
        // An element counts as gone once its x is at or beyond -limitScreen, and its progress then
        // resets for the next element.
        if (mainmenuLibery.menuIndexList[currentIndex].leftSide[dumCurrentLeft].localPosition.x > 0 - limitScreen)
        {
          mainmenuLibery.menuIndexList[currentIndex].leftSide[dumCurrentLeft].localPosition = Vector3.Lerp(mainmenuLibery.menuIndexList[currentIndex].leftSide[dumCurrentLeft].GetComponent<MyRectLocalPosV001>().GetLocalPos, new Vector3(0 - limitScreen, mainmenuLibery.menuIndexList[currentIndex].leftSide[dumCurrentLeft].localPosition.y, 0), rateLeft);
        }
        else
        {
          rateLeft = 0;
          currentLeft++;
        }
      }

      if (currentRight < mainmenuLibery.menuIndexList[currentIndex].rightSide.Length)
      {
        int dumCurrentRight = mainmenuLibery.menuIndexList[currentIndex].rightSide.Length - 1 - currentRight;
        rateRight += speedSet * Time.deltaTime;
        if (mainmenuLibery.menuIndexList[currentIndex].rightSide[dumCurrentRight].localPosition.x < 0 + limitScreen)
        {
          mainmenuLibery.menuIndexList[currentIndex].rightSide[dumCurrentRight].localPosition = Vector3.Lerp(mainmenuLibery.menuIndexList[currentIndex].rightSide[dumCurrentRight].GetComponent<MyRectLocalPosV001>().GetLocalPos, new Vector3(0 + limitScreen, mainmenuLibery.menuIndexList[currentIndex].rightSide[dumCurrentRight].localPosition.y, 0), rateRight);
        }
        else
        {
          rateRight = 0;
          currentRight++;
        }
      }
      if (currentLeft >= mainmenuLibery.menuIndexList[currentIndex].leftSide.Length && currentRight >= mainmenuLibery.menuIndexList[currentIndex].rightSide.Length)
      {
        rateLeft = 0;
        rateRight = 0;
        currentIndex = indexIn;
        currentLeft = 0;
        currentRight = 0;
        finish = true;
      }
    }
    else
    {
      if (currentLeft < mainmenuLibery.menuIndexList[indexIn].leftSide.Length)
      {
        rateLeft += speedSet * Time.deltaTime;
        // An element counts as arrived once its x is no longer left of its stored position.
        if (mainmenuLibery.menuIndexList[indexIn].leftSide[currentLeft].localPosition.x < mainmenuLibery.menuIndexList[indexIn].leftSide[currentLeft].GetComponent<MyRectLocalPosV001>().GetLocalPos.x)
        {
          mainmenuLibery.menuIndexList[indexIn].leftSide[currentLeft].localPosition = Vector3.Lerp(new Vector3(0 - limitScreen, mainmenuLibery.menuIndexList[indexIn].leftSide[currentLeft].localPosition.y, 0), mainmenuLibery.menuIndexList[indexIn].leftSide[currentLeft].GetComponent<MyRectLocalPosV001>().GetLocalPos, rateLeft);
        }
        else
        {
          SetAnimation(mainmenuLibery.menuIndexList[indexIn].leftSide[currentLeft]);
          rateLeft = 0;
          currentLeft++;
        }

      }
      if (currentRight < mainmenuLibery.menuIndexList[indexIn].rightSide.Length)
      {
        // On this side the progress grows only while the element is still moving.
        if (mainmenuLibery.menuIndexList[indexIn].rightSide[currentRight].localPosition.x > mainmenuLibery.menuIndexList[indexIn].rightSide[currentRight].GetComponent<MyRectLocalPosV001>().GetLocalPos.x)
        {
          rateRight += speedSet * Time.deltaTime;
          mainmenuLibery.menuIndexList[indexIn].rightSide[currentRight].localPosition = Vector3.Lerp(new Vector3(0 + limitScreen, mainmenuLibery.menuIndexList[indexIn].rightSide[currentRight].localPosition.y, 0), mainmenuLibery.menuIndexList[indexIn].rightSide[currentRight].GetComponent<MyRectLocalPosV001>().GetLocalPos, rateRight);
        }
        else
        {
          SetAnimation(mainmenuLibery.menuIndexList[indexIn].rightSide[currentRight]);
          rateRight = 0;
          currentRight++;
        }

      }
      if (currentLeft >= mainmenuLibery.menuIndexList[indexIn].leftSide.Length && currentRight >= mainmenuLibery.menuIndexList[indexIn].rightSide.Length)
      {
        rateLeft = 0;
        rateRight = 0;
        currentLeft = 0;
        currentRight = 0;
        finish = true;
      }
    }
  }

  /// <summary>
  /// Runs the slide-out for one screen as a coroutine, one step per frame until both sides are
  /// done, then resets the counters and sets finish. Unlike SetScreen, it does not change
  /// currentIndex.
  /// </summary>
  IEnumerator OutScreen(int index)
  {
    while (currentLeft < mainmenuLibery.menuIndexList[index].leftSide.Length || currentRight < mainmenuLibery.menuIndexList[index].rightSide.Length)
    {
      if (currentLeft < mainmenuLibery.menuIndexList[index].leftSide.Length)
      {
        int dumCurrentLeft = mainmenuLibery.menuIndexList[index].leftSide.Length - 1 - currentLeft;
        rateLeft += speedSet * Time.deltaTime;
        if (mainmenuLibery.menuIndexList[index].leftSide[dumCurrentLeft].localPosition.x > 0 - limitScreen)
        {
          mainmenuLibery.menuIndexList[index].leftSide[dumCurrentLeft].localPosition = Vector3.Lerp(mainmenuLibery.menuIndexList[index].leftSide[dumCurrentLeft].GetComponent<MyRectLocalPosV001>().GetLocalPos, new Vector3(0 - limitScreen, mainmenuLibery.menuIndexList[index].leftSide[dumCurrentLeft].localPosition.y, 0), rateLeft);
        }
        else
        {
          rateLeft = 0;
          currentLeft++;
        }
      }

      if (currentRight < mainmenuLibery.menuIndexList[index].rightSide.Length)
      {
        int dumCurrentRight = mainmenuLibery.menuIndexList[index].rightSide.Length - 1 - currentRight;
        rateRight += speedSet * Time.deltaTime;
        if (mainmenuLibery.menuIndexList[index].rightSide[dumCurrentRight].localPosition.x < 0 + limitScreen)
        {
          mainmenuLibery.menuIndexList[index].rightSide[dumCurrentRight].localPosition = Vector3.Lerp(mainmenuLibery.menuIndexList[index].rightSide[dumCurrentRight].GetComponent<MyRectLocalPosV001>().GetLocalPos, new Vector3(0 + limitScreen, mainmenuLibery.menuIndexList[index].rightSide[dumCurrentRight].localPosition.y, 0), rateRight);
        }
        else
        {
          rateRight = 0;
          currentRight++;
        }
      }
      yield return null;
    }
    rateLeft = 0;
    rateRight = 0;
    currentLeft = 0;
    currentRight = 0;
    finish = true;
  }
  /// <summary>
  /// Runs the slide-in as a coroutine and calls SetAnimation as each element arrives.
  /// </summary>
  IEnumerator InScreen(int index)
  {
    while (currentLeft < mainmenuLibery.menuIndexList[index].leftSide.Length || currentRight < mainmenuLibery.menuIndexList[index].rightSide.Length)
    {
      if (currentLeft < mainmenuLibery.menuIndexList[index].leftSide.Length)
      {
        rateLeft += speedSet * Time.deltaTime;
        if (mainmenuLibery.menuIndexList[index].leftSide[currentLeft].localPosition.x < mainmenuLibery.menuIndexList[index].leftSide[currentLeft].GetComponent<MyRectLocalPosV001>().GetLocalPos.x)
        {
          mainmenuLibery.menuIndexList[index].leftSide[currentLeft].localPosition = Vector3.Lerp(new Vector3(0 - limitScreen, mainmenuLibery.menuIndexList[index].leftSide[currentLeft].localPosition.y, 0), mainmenuLibery.menuIndexList[index].leftSide[currentLeft].GetComponent<MyRectLocalPosV001>().GetLocalPos, rateLeft);
        }
        else
        {
          SetAnimation(mainmenuLibery.menuIndexList[index].leftSide[currentLeft]);
          rateLeft = 0;
          currentLeft++;
        }

      }
      if (currentRight < mainmenuLibery.menuIndexList[index].rightSide.Length)
      {
        if (mainmenuLibery.menuIndexList[index].rightSide[currentRight].localPosition.x > mainmenuLibery.menuIndexList[index].rightSide[currentRight].GetComponent<MyRectLocalPosV001>().GetLocalPos.x)
        {
          rateRight += speedSet * Time.deltaTime;
          mainmenuLibery.menuIndexList[index].rightSide[currentRight].localPosition = Vector3.Lerp(new Vector3(0 + limitScreen, mainmenuLibery.menuIndexList[index].rightSide[currentRight].localPosition.y, 0), mainmenuLibery.menuIndexList[index].rightSide[currentRight].GetComponent<MyRectLocalPosV001>().GetLocalPos, rateRight);
        }
        else
        {
          SetAnimation(mainmenuLibery.menuIndexList[index].rightSide[currentRight]);
          rateRight = 0;
          currentRight++;
        }

      }
      yield return null;
    }
    rateLeft = 0;
    rateRight = 0;
    currentLeft = 0;
    currentRight = 0;
    finish = true;
  }

  /// <summary>
  /// Puts every element of every screen at its off-screen x, keeping y and setting z to 0.
  /// </summary>
  void ResetScreen()
  {
    for (int i = 0; i < mainmenuLibery.menuIndexList.Length; i++)
    {
      for (int j = 0; j < mainmenuLibery.menuIndexList[i].leftSide.Length; j++)
      {
        mainmenuLibery.menuIndexList[i].leftSide[j].localPosition = new Vector3(0 - limitScreen, mainmenuLibery.menuIndexList[i].leftSide[j].localPosition.y, 0);
      }
      for (int j = 0; j < mainmenuLibery.menuIndexList[i].rightSide.Length; j++)
      {
        mainmenuLibery.menuIndexList[i].rightSide[j].localPosition = new Vector3(0 + limitScreen, mainmenuLibery.menuIndexList[i].rightSide[j].localPosition.y, 0);
      }
    }
  }

  /// <summary>
  /// Sets index 6 on the element's Bound component when it has one.
  /// </summary>
  void SetAnimation(RectTransform rectObject)
  {

    if (rectObject.GetComponent<Bound>() != null)
    {
      rectObject.GetComponent<Bound>().index = 6;
    }
  }
  /// <summary>
  /// Screen 0 always fades the black overlay out; other screens darken it up to 0.8 alpha when
  /// isfade is set and fade it out otherwise. Fading out disables the Image once alpha drops below
  /// 0, so at speedFade 2 it takes about 0.4 s from 0.8.
  /// </summary>
  void FadeBG(int indexIn)
  {
    if (mainmenuLibery.fadeBG != null)
    {
      if (indexIn == 0)
      {
        if (mainmenuLibery.fadeBG.color.a >= 0)
        {
          mainmenuLibery.fadeBG.enabled = true;
          mainmenuLibery.fadeBG.color = new Color(0, 0, 0, mainmenuLibery.fadeBG.color.a - Time.deltaTime * speedFade);
        }
        else
        {
          mainmenuLibery.fadeBG.enabled = false;
        }
      }
      else
      {
        if (!isfade)
        {
          if (mainmenuLibery.fadeBG.color.a >= 0)
          {
            mainmenuLibery.fadeBG.enabled = true;
            mainmenuLibery.fadeBG.color = new Color(0, 0, 0, mainmenuLibery.fadeBG.color.a - Time.deltaTime * speedFade);
          }
          else
          {
            mainmenuLibery.fadeBG.enabled = false;
          }
        }
        else
        {
          if (mainmenuLibery.fadeBG.color.a < 0.8f)
          {

            mainmenuLibery.fadeBG.enabled = true;
            mainmenuLibery.fadeBG.color = new Color(0, 0, 0, mainmenuLibery.fadeBG.color.a + Time.deltaTime * speedFade);
          }
        }
      }
    }
  }
  /// <summary>
  /// Only repositions elements; counters and finish stay as they are.
  /// </summary>
  public void Reset()
  {
    ResetScreen();
  }

  public void SetTo(int getInt)
  {
    if (finish)
    {
      setTo = true;
      index = getInt;
      finish = false;
      isfade = true;
    }
  }

  /// <summary>
  /// Same as SetTo, except the overlay fades out on the new screen.
  /// </summary>
  public void SetToNotFade(int getInt)
  {
    if (finish)
    {
      setTo = true;
      index = getInt;
      finish = false;
      isfade = false;
    }
  }

  /// <summary>
  /// Leaves isfade as it was; with no connection the request is dropped and the notification object
  /// is shown instead.
  /// </summary>
  public void SetToAndCheckInternet(int getInt)
  {
    if (CheckInternetV001.Instance.CheckInternet())
    {
      if (finish)
      {
        setTo = true;
        index = getInt;
        finish = false;
      }
    }
    else
    {
      if (notification != null)
        notification.SetActive(true);
    }
  }

  /// <summary>
  /// Resets the shared counters, which SetScreen also advances, and slides screen index in by
  /// coroutine.
  /// </summary>
  public void WantScreen(int index)
  {
    setTo = true;
    isfade = true;
    rateLeft = 0;
    rateRight = 0;
    currentLeft = 0;
    currentRight = 0;
    StartCoroutine(InScreen(index));
  }

  /// <summary>
  /// Resets the same counters and slides screen index out by coroutine.
  /// </summary>
  public void NotWantScreen(int index)
  {
    setTo = true;
    isfade = true;
    rateLeft = 0;
    rateRight = 0;
    currentLeft = 0;
    currentRight = 0;
    StartCoroutine(OutScreen(index));
  }
}
