/*
 * Runs a single modal dialog chosen by an integer ID, plus a separate weekly-reward window.
 * Callers call ShowNotification, or GetMoney, which also stores a gold amount. A coroutine started
 * in Start checks every SystemSetingV001.clock seconds. When a request is pending, it calls
 * DoAction to fill the banner, description and button text and to wire the buttons. It then copies
 * the active flag onto notificationObject and credits any pending gold to playerInfo. The right
 * button usually runs Deactive with a retry callback. Share, Invite, RandomAds and LoginFacebook
 * record an ID and show their lost-connection case directly if their call throws.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Diagnostics;

public class NotificationControlV001 : MonoBehaviour {

	/// <summary>
	/// Argument-less callback, run after a dialog is dismissed through Deactive or when an ad
	/// started by RandomAds completes.
	/// </summary>
	public delegate void ActionCallback();

	/// <summary>
	/// Named IDs for two of the DoAction cases; the other cases use the literals 0, 2, 3, 4, 6 to
	/// 10 and 12.
	/// </summary>
	public static class NotifyType {
		public const int MESSAGE_NETWORK_CONNECT_FAIL = 1;
		public const int MESSAGE_NETWORK_CONNECT_FAIL_DATA = 11;
	}

	public ArcherParseHTTPRequest archerParse;
	public NetworkControllerV001 networkController;
	public Allavia_FacebookManagerV001 faceManager;
	public AdsControlV001 adsControl;
	public PlayerInfoV001 playerInfo;
	public GameObject notificationObject;
	public Text bannerObject;
	public Text descriptionObject;
	public Text buttonTextObject;
	public Button buttonRightObject, buttonLeftObject;
	public Image[] closeFade;
	/// <summary>
	/// Filled and shown by ShowWeeklyReward, independently of the action and active flags that
	/// drive the main dialog.
	/// </summary>
	public NotificationWindow weeklyRewardWindow;
    public GameObject buttonBackObject;

    /// <summary>
    /// Pending-request flag: set by ShowNotification, read by the coroutine, cleared at the end of
    /// DoAction and by Deactive.
    /// </summary>
    private bool action = false;
	private int actionID = 0;
	/// <summary>
	/// Stored by RandomAds; it is invoked when the ad finishes and passed again by the case 9 retry
	/// button.
	/// </summary>
	private ActionCallback actionCallback = null;
    private JalnovexFacebookAPI jalnovexFacebook;
    /// <summary>
    /// Gold waiting to be credited; set by GetMoney, shown by case 2, then added to playerInfo.gold
    /// and reset to 0 on the same coroutine tick.
    /// </summary>
    private int thisMoney = 0;
    /// <summary>
    /// Desired visibility; it reaches notificationObject only on the next coroutine tick, so
    /// showing and hiding lag by up to one clock interval.
    /// </summary>
    private bool active;

	[System.Serializable]
	public struct NotificationWindow {
		public GameObject window;
		public Text infoGold, infoOrb;
		public Button button;
		public GameObject particleReward;
	};

	/// <summary>
	/// Assigned in Start, so Instance returns null to anything that reads it earlier.
	/// </summary>
	private static NotificationControlV001 _instance = null;
	public static NotificationControlV001 Instance {
		get { return _instance; }
	}

    public bool GetActive
    {
        get { return active; }
    }

    void Start () {
        jalnovexFacebook = JalnovexFacebookAPI.Instance;
        _instance = gameObject.GetComponent<NotificationControlV001>();
        StartCoroutine("ThisUpdate");
	}

    IEnumerator ThisUpdate()
    {
        while (true)
        {
            if (action)
            {
                // Runs before the gold step below, so case 2 still sees thisMoney > 0 and can
                // print the amount before it is zeroed.
                DoAction(actionID);
            }

            if(active)
            {
                notificationObject.SetActive(true);
            }else
            {
                notificationObject.SetActive(false);
            }

            if(thisMoney > 0)
            {
                playerInfo.gold += thisMoney;
                thisMoney = 0;
            }

            // Polls at SystemSetingV001.clock intervals rather than every frame.
            yield return new WaitForSeconds(SystemSetingV001.clock);
        }
    }

    /// <summary>
    /// An empty value means case 4 keeps its default "SERVER MAINTENANCE." text.
    /// </summary>
    private string descriptionCloseServer = string.Empty;

    private void ClosePrograme()
    {
        // Ends the process at once through System.Diagnostics instead of Application.Quit.
        System.Diagnostics.Process.GetCurrentProcess().Kill();
    }

    /// <summary>
    /// The flags are cleared before the callback runs, so a callback that shows another dialog (for
    /// example a retry that fails again) sets them back and stays visible.
    /// </summary>
    private void Deactive(ActionCallback callback = null)
    {
        action = false;
        active = false;
        if(callback != null)
        {
            callback();
        }
	}

    /// <summary>
    /// A public void overload with no parameters, so it can be bound directly to a Unity UI button
    /// event; it runs no callback.
    /// </summary>
    public void Deactive()
    {
        action = false;
        active = false;
    }

    private void SetOneButton()
    {
        buttonRightObject.gameObject.SetActive(true);
        buttonLeftObject.gameObject.SetActive(false);

        // With the left button hidden, the single right button is centred at x 0 in its parent's
        // local space.
        buttonRightObject.transform.localPosition = new Vector3(0, -164, 0);

        if (buttonBackObject != null)
        {
            buttonBackObject.SetActive(false);
        }
    }

    private void SetTwoButton()
    {
        buttonRightObject.gameObject.SetActive(true);
        buttonLeftObject.gameObject.SetActive(true);

        // Two-button layout: right button at x 158 and left at x -161, on the same row as the
        // one-button layout.
        buttonRightObject.transform.localPosition = new Vector3(158, -164, 0);
        buttonLeftObject.transform.localPosition = new Vector3(-161, -164, 0);

        if (buttonBackObject != null)
        {
            buttonBackObject.SetActive(false);
        }
    }

    /// <summary>
    /// Removing all listeners first keeps repeated shows from stacking handlers on the shared
    /// buttons. Every case then rebuilds its own listeners.
    /// </summary>
    private void DoAction(int id)
    {
        buttonRightObject.onClick.RemoveAllListeners();
        buttonLeftObject.onClick.RemoveAllListeners();

        // The left button exits the game in every case; cases 11 and 12 hide it afterwards.
        buttonLeftObject.onClick.AddListener(() => ClosePrograme());

        // Set before the ID checks, so an unmatched ID still shows the window with the previous
        // texts and only the left exit listener.
        active = true;
		if(id == 0) //old version
        {
			bannerObject.text = "OLDER VERSION";
			descriptionObject.text = "THIS IS OLDER VERSION PLEASE UPDATE TO LATEST VERSION.";
			buttonTextObject.text = "OK";
            // In the older-version case, both buttons end the process.
            buttonRightObject.onClick.AddListener(() => ClosePrograme());
            SetTwoButton();
		}else if(id == NotifyType.MESSAGE_NETWORK_CONNECT_FAIL) // Lost connection
        {
			bannerObject.text = "LOST CONNECTION";
			descriptionObject.text = "LOST CONNECTION PLEASE CONNECT INTERNET.";
			buttonTextObject.text = "TRY AGAIN";
			// Retry hides the dialog first, then resets the network controller's try counter.
			buttonRightObject.onClick.AddListener(() => Deactive(delegate() {
				networkController.ResetCurrentTry();
			}));
            SetTwoButton();
		}else if(id == 2) // Thank
        {
			bannerObject.text = "THANK YOU!";
            // thisMoney is non-zero only when reached through GetMoney; for example, GetMoney(50)
            // shows "YOUR REWARD 50 GOLD." and the same tick credits the 50.
            if (thisMoney > 0)
            {
                descriptionObject.text = "YOUR REWARD " + thisMoney + " GOLD.";
            }
            else
            {
                descriptionObject.text = "YOU CAN RECIVE REWARD\n10 TIME PER DAY.";
            }
            buttonTextObject.text = "OK";
			buttonRightObject.onClick.AddListener(() => Deactive(delegate() {
				// The string is added to networkController.query when the dialog is dismissed.
				networkController.query.Add("SaveArcherGuest");
			}));
            SetOneButton();
		}else if(id == 3) //Congratulation
        {
			bannerObject.text = "CONGRATULATION";
			descriptionObject.text = "YOUR REWARD 1 BOOK.";
			buttonTextObject.text = "OK";
			buttonRightObject.onClick.AddListener(() => Deactive(delegate() {
				// The object tagged "Book" is looked up at click time, so it must exist in the
				// scene then.
				GameObject.FindGameObjectWithTag("Book").GetComponent<BookControllerV001>().BuyBook(true);
			}));
            SetOneButton();
        }else if(id == 4) //Close server
        {
			bannerObject.text = "SERVER MAINTENANCE";
			descriptionObject.text = "SERVER MAINTENANCE.";
            // Text set through SetDescriptionCloseServer replaces the default maintenance message.
            if (!descriptionCloseServer.Equals(string.Empty))
            {
				descriptionObject.text = descriptionCloseServer;
            }
            buttonTextObject.text = "OK";
            buttonRightObject.onClick.AddListener(() => ClosePrograme());
            SetTwoButton();
        }else if(id == 6) //Login Play with Facebook
        {
			bannerObject.text = "LOST CONNECTION";
			descriptionObject.text = "LOST CONNECTION PLEASE CONNECT INTERNET.";
			buttonTextObject.text = "TRY AGAIN";
			buttonRightObject.onClick.AddListener(() => Deactive(delegate() {
                LoginFacebook();
			}));
            SetTwoButton();
		}else if(id == 7) //Share with Facebook
        {
			bannerObject.text = "LOST CONNECTION";
			descriptionObject.text = "LOST CONNECTION PLEASE CONNECT INTERNET.";
			buttonTextObject.text = "TRY AGAIN";
			buttonRightObject.onClick.AddListener(() => Deactive(delegate() {
                Share();
			}));
            SetTwoButton();
		}else if(id == 8) //Invite Friend
        {
			bannerObject.text = "LOST CONNECTION";
			descriptionObject.text = "LOST CONNECTION PLEASE CONNECT INTERNET.";
			buttonTextObject.text = "TRY AGAIN";
			buttonRightObject.onClick.AddListener(() => Deactive(delegate() {
                Invite();
			}));
            SetTwoButton();
        }else if(id == 9) //Ads
        {
            bannerObject.text = "LOST CONNECTION";
            descriptionObject.text = "LOST CONNECTION PLEASE CONNECT INTERNET.";
            buttonTextObject.text = "TRY AGAIN";
            buttonRightObject.onClick.AddListener(() => Deactive(delegate (){
                // Reuses the callback stored by the failed RandomAds call, so the retry finishes
                // with the same continuation.
                RandomAds(actionCallback);
            }));
            SetTwoButton();
        }else if(id == 10) // Exit Game
        {
            bannerObject.text = "ARE YOU SURE?";
            descriptionObject.text = "ARE YOU SURE YOU WANT TO EXIT THIS GAME?";
            buttonTextObject.text = "CANCEL";
            // Cancel only hides the dialog; the left button still exits.
            buttonRightObject.onClick.AddListener(() => Deactive(delegate (){ return; }));
            SetTwoButton();
        }else if(id == NotifyType.MESSAGE_NETWORK_CONNECT_FAIL_DATA)// Lost connection
        {
            bannerObject.text = "LOST CONNECTION";
            descriptionObject.text = "LOST CONNECTION PLEASE CONNECT INTERNET.";
            buttonTextObject.text = "TRY AGAIN";
            buttonRightObject.onClick.AddListener(() => Deactive(delegate () {
                networkController.ResetCurrentTry();
            }));
            SetTwoButton();
            // Unlike case 1, the exit button is hidden and the back button is shown.
            // buttonBackObject is used here without SetTwoButton's null check, so this case needs
            // it assigned.
            buttonLeftObject.gameObject.SetActive(false);

            buttonBackObject.SetActive(true);
        }else if(id == 12)// Login Lost
        {
            bannerObject.text = "Login unsuccessful";
            descriptionObject.text = "Login unsuccessful please try again.";
            buttonTextObject.text = "TRY AGAIN";
            buttonRightObject.onClick.AddListener(() => Deactive(delegate () {
                networkController.ResetCurrentTry();
                networkController.AddQuery("Loginfacebook");
            }));
            SetTwoButton();
            buttonLeftObject.gameObject.SetActive(false);

            buttonBackObject.SetActive(true);
        }

        // Clearing the request stops the coroutine from rebuilding the same dialog on every tick.
        action = false;
	}

	/// <summary>
	/// Credits gold and orb to playerInfo immediately and queues "SaveArcherGuest" before anything
	/// is shown. The window's button only hides the window.
	/// </summary>
	public void ShowWeeklyReward(int gold, int orb)
	{
		playerInfo.gold += gold;
		playerInfo.orb += orb;
		networkController.query.Add("SaveArcherGuest");

		weeklyRewardWindow.infoGold.text = gold.ToString();
		weeklyRewardWindow.infoOrb.text = orb.ToString();

		weeklyRewardWindow.button.onClick.RemoveAllListeners();
		weeklyRewardWindow.button.onClick.AddListener(() => {
			weeklyRewardWindow.window.SetActive(false);
		});

		weeklyRewardWindow.window.SetActive(true);
		// A new particle instance is spawned on every call.
		Instantiate(weeklyRewardWindow.particleReward);
	}

    public void LoginFacebook()
    {
        actionID = 6;
        try
        {
            UnityEngine.Debug.Log("Try");
        }
        catch
        {
            UnityEngine.Debug.Log("Catch");
            DoAction(actionID);
        }
    }

    /// <summary>
    /// If ShareFacebook throws synchronously, case 7 is shown at once without waiting for the
    /// coroutine, and its retry calls Share again.
    /// </summary>
    public void Share()
    {
        actionID = 7;
        try
        {
            faceManager.ShareFacebook();
        }
        catch
        {
            DoAction(actionID);
        }
    }

    public void Invite()
    {
        actionID = 8;
        try
        {
            faceManager.InviteFacebook();
        }
        catch
        {
            DoAction(actionID);
        }
    }

    /// <summary>
    /// The ad completion lambda reads the actionCallback field when the ad finishes, not when it
    /// was requested. A later RandomAds call therefore replaces the callback that an earlier
    /// pending ad will run.
    /// </summary>
    public void RandomAds(ActionCallback callback = null)
    {
        actionID = 9;
        try
        {
            actionCallback = callback;

            UnityEngine.Debug.Log("Try");
            adsControl.RandomAds(delegate () {
                if(actionCallback != null)
                {
                    actionCallback();
                }
            });
        }
        catch
        {
            UnityEngine.Debug.Log("Catch");
            DoAction(actionID);
        }
    }

    public void GetMoney(int money)
    {
        // Stored rather than credited here; the coroutine adds it to playerInfo.gold after
        // DoAction has displayed it.
        thisMoney = money;
        ShowNotification(2);
    }

	/// <summary>
	/// Only records the request; the dialog appears on the next coroutine tick. Two calls within
	/// one tick leave only the last ID.
	/// </summary>
	public void ShowNotification(int id)
	{
		action = true;
		actionID = id;
	}

    public void SetDescriptionCloseServer(string description)
    {
        descriptionCloseServer = description;
    }
}
