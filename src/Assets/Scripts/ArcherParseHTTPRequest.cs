/*
 * Talks to a remote cloud-function server for the game. Each public method builds a JSON body and
 * posts it through RequestFunction to serverURL plus a function name. It then handles the reply,
 * which the server wraps in a "result" object where a missing "error" key means success. Replies
 * arrive on a thread-pool thread, so OnMainThread turns each handler into a queue entry and Update
 * runs the queued handlers on Unity's main thread. There they copy data into playerInfo, static
 * SystemSetingV001 fields or this object's own fields, then call the caller's NetworkResult. Awake
 * must run first to set the singleton, the device uid and the notification control.
 */
using UnityEngine;
using System.Collections;
using System.Net;
using System.Net.Security;
using System.IO;


using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Boomlagoon.JSON;

public class ArcherParseHTTPRequest : MonoBehaviour {

	/// <summary>
	/// Returned by GetVersion; no request in this class sends it to the server.
	/// </summary>
	private const string version = "1.0.8";
	/// <summary>
	/// Compared with the server's "android" value in CheckVersion; a server value above 8 marks
	/// this build as old.
	/// </summary>
	private const int bundle_version = 8;

	private const int maxTry = 5;

	/// <summary>
	/// Set by Awake; if more than one instance awakens, instance returns the last one.
	/// </summary>
	private static ArcherParseHTTPRequest _instance;
	/// <summary>
	/// This and parseRestAPIKey are sent as the two identifying headers on every request built by
	/// RequestFunction.
	/// </summary>
	public string parseApplicationID;
	public string parseRestAPIKey;
	/// <summary>
	/// Function names are appended directly to this string, so it must end with a slash.
	/// </summary>
	public string serverURL = "https://api.parse.com/1/functions/";
	/// <summary>
	/// LoadArcherGuest fills this when it is set and skips the copy when it is null;
	/// SaveArcherGuest and LoginSID read it without a null check, so it must be assigned before
	/// they are called.
	/// </summary>
	public PlayerInfoV001 playerInfo;


	public GameObject loadScreen;
	/// <summary>
	/// Toggled by OpenLoad and CloseLoad; LoadFinish reports its inverse.
	/// </summary>
	private bool load;
	
	/// <summary>
	/// Found in Awake through the "Director" tag; CheckVersion uses it to show the maintenance and
	/// old-version notifications.
	/// </summary>
	private NotificationControlV001 notificationControl;
	/// <summary>
	/// Device identifier sent as "uid" by the storage, login and share-time requests.
	/// </summary>
	private string uid;
	
	//Ads
	private int adsIndex;
	/// <summary>
	/// adsIndex, adsImageURL and adsURL are filled together by GetAdsRandom from data1, data2 and
	/// data3. IncrementAds sends adsIndex back, so until GetAdsRandom succeeds it sends the default
	/// 0.
	/// </summary>
	private string adsImageURL;
	private Sprite adsImage;
	private string adsURL;
	
	
	//Thisweek
	private int thisweek;
	
	
	
	
	/// <summary>
	/// Set to true only by CheckVersion when the server reports a newer Android build; nothing in
	/// this class clears it.
	/// </summary>
	private bool oldversion;
	public bool Firstlogin{
		get { return firstlogin; }
		set {firstlogin = value;}
	}
	private bool firstlogin;
	
	
	
	//Try failed
	private bool testFailed;
	/// <summary>
	/// Only ResetCurrentTry writes this, setting it back to 0.
	/// </summary>
	private int currentTry;
	
	
	//Action
	private ActionCallback actionCallback;
	private ActionCallback actionInitCallback;
	
	
	//close sence
	private bool changeSence;
	
	//Timer	
	private float timeWorking;
	
	
	public bool anotherLoad;
	
	//Answers wait here for the main thread
	private System.Collections.Generic.Queue<Action> mainThreadActions = new System.Collections.Generic.Queue<Action>();
	
	public static ArcherParseHTTPRequest instance
	{
        get { return _instance; }
    }
	
	public bool GetOldversion {
		get {
			return oldversion;
		}
	}
	public int GetAdsIndex {
		get {
			return adsIndex;
		}
	}
	public string GetAdsImageURL {
		get {
			return adsImageURL;
		}
	}
	public string GetAdsURL {
		get {
			return adsURL;
		}
	}
	public string GetVersion {
		get {
			return version;
		}
	}
	public int GetThisweek {
		get {
			return thisweek;
		}
	}
	/// <summary>
	/// Becomes true through NowLoadScreen; nothing in this class sets it back to false.
	/// </summary>
	public bool GetChangeSence {
		get {
			return changeSence;
		}
	}
	

	void Awake(){
		_instance = this;
		// This callback is process-wide, so it governs every HttpWebRequest in the game, not only
		// these; a certificate is accepted only when the platform reports no policy errors.
		ServicePointManager.ServerCertificateValidationCallback = 
            (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
		// Throws if no object carries the "Director" tag or that object lacks a
		// NotificationControlV001.
		notificationControl = GameObject.FindGameObjectWithTag("Director").GetComponent<NotificationControlV001>();
		uid = SystemInfo.deviceUniqueIdentifier;
		
		// Every LoadArcherGuest reply sets this back to true.
		testFailed = false;
		timeWorking = 0f;
	}
	
	/// <summary>
	/// Drains every queued reply handler each frame. The lock is held only while dequeuing, so a
	/// handler that queues more work does not deadlock, and work queued during the drain runs in
	/// the same frame.
	/// </summary>
	void Update(){
		while(true){
			Action action;
			lock(mainThreadActions){
				if(mainThreadActions.Count == 0) break;
				action = mainThreadActions.Dequeue();
			}
			action();
		}
	}
	
	/// <summary>
	/// Wraps a reply handler so that calling it from the response thread only enqueues it for
	/// Update. A null handler stays null, so the null checks in the request methods still skip it.
	/// </summary>
	private Action<bool, string> OnMainThread(Action<bool, string> callback){
		if(callback == null) return null;
		return (bool isSuccess, string json) => { lock(mainThreadActions){ mainThreadActions.Enqueue(() => callback(isSuccess, json)); } };
	}
	
	
	
	/// <summary>
	/// Posts data as a JSON body to serverURL plus function. On a readable response the callback
	/// gets true and the raw body; if ending or reading the response throws, it gets false and
	/// "Failed"; if building or writing the request throws, it gets false and the exception
	/// message. Writing the body is synchronous and blocks the caller; only the wait for the
	/// response is asynchronous.
	/// </summary>
	private void RequestFunction(string function, JSONObject data, Action<bool, string> callback){
		
		// From here on, calling callback only queues work, so the handler never runs on the
		// response thread.
		callback = OnMainThread(callback);
		HttpWebRequest web = (HttpWebRequest)HttpWebRequest.Create(serverURL + function);
		string sendValue = data.ToString();
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes (sendValue);
		
		web.ContentType = "application/json";
		web.ContentLength = bytes.Length;
		
		web.Method = "POST";
		web.Headers.Add("X-Parse-Application-Id", parseApplicationID);
		web.Headers.Add("X-Parse-REST-API-Key", parseRestAPIKey);
		
		web.Credentials = CredentialCache.DefaultCredentials;
		web.Timeout = 5000;
		
		try{
			using (Stream requestStream = web.GetRequestStream ())
				requestStream.Write (bytes, 0, bytes.Length);
			web.BeginGetResponse (
				result => {
					try{
						// Error HTTP statuses make EndGetResponse throw, so they land in the catch
						// below with "Failed" rather than the server's body.
						HttpWebResponse response = (result.AsyncState as HttpWebRequest).EndGetResponse (result) as HttpWebResponse;
						using (Stream stream = response.GetResponseStream ()) {
							StreamReader backString = new StreamReader (stream);
							if(callback != null){
								callback(true, backString.ReadToEnd());
							}
							
							backString.Close();
							response.Close();
						} 
					}catch{
						if(callback != null){
								callback(false, "Failed");
							}
					}
				},
				web
				);
		}
		catch (Exception e)
        {
            // Failures while opening or writing the request stream end here, for example an
            // unreachable host. The exception message is passed on instead of "Failed", and
            // CheckFailed uses that difference to tell the two cases apart.
            Debug.Log(string.Format("Exception Cached: {0}|{1}", e.Source, e.Message));
			if(callback != null){
				callback(false, e.Message);
			}
        }
		
		
	}
	
	/// <summary>
	/// Sends the same POST as RequestFunction and reports the same way, but sets no timeout. It
	/// does all its work when called rather than across iterations.
	/// </summary>
	private System.Collections.IEnumerator ThisMyRequestFunction(string function, JSONObject data, Action<bool, string> callback){
		callback = OnMainThread(callback);
		HttpWebRequest web = (HttpWebRequest)HttpWebRequest.Create(serverURL + function);
		string sendValue = data.ToString();
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes (sendValue);
		
		web.ContentType = "application/json";
		web.ContentLength = bytes.Length;
		
		web.Method = "POST";
		web.Headers.Add("X-Parse-Application-Id", parseApplicationID);
		web.Headers.Add("X-Parse-REST-API-Key", parseRestAPIKey);
		
		web.Credentials = CredentialCache.DefaultCredentials;
		try{
			using (Stream requestStream = web.GetRequestStream ())
				requestStream.Write (bytes, 0, bytes.Length);
			web.BeginGetResponse (
				result => {
					try{
						HttpWebResponse response = (result.AsyncState as HttpWebRequest).EndGetResponse (result) as HttpWebResponse;
						using (Stream stream = response.GetResponseStream ()) {
							StreamReader backString = new StreamReader (stream);
							if(callback != null){
								callback(true, backString.ReadToEnd());
							}
							
							backString.Close();
							response.Close();
						} 
					}catch{
						if(callback != null){
								callback(false, "Failed");
							}
					}
				},
				web
				);
		    
		}
		catch (Exception e)
        {
            Debug.Log(string.Format("Exception Cached: {0}|{1}", e.Source, e.Message));
			if(callback != null){
				callback(false, e.Message);
			}
        }
		return null;
	}
	
	
	private void OpenLoad(){
		load = true;
	}
	
	private void CloseLoad(){
		load = false;
	}
	
	/// <summary>
	/// Returns true when no load is marked open, meaning OpenLoad has not been called since the
	/// last CloseLoad.
	/// </summary>
	public bool LoadFinish(){
		if(load){
			return false;
		}else{
			return true;
		}
	}
	
	public void ResetCurrentTry(){currentTry = 0;}
	
	
	/// <summary>
	/// Returns false only for a failure whose text is the "Failed" marker from a response-stage
	/// error. Successes and request-stage failures, which carry an exception message, return true.
	/// For example, (false, "Failed") gives false, while (false, "timed out") gives true.
	/// </summary>
	private bool CheckFailed(string json, bool success){
		if(!success){
			if(json == "Failed"){
				return false;	
			}else{
				return true;
			}
		}else{
			return true;
		}
	}
	
	
	
	public void NowLoadScreen(){
		changeSence = true;
	}
	
	/// <summary>
	/// Posts an empty object to pingerror and only logs the reply; nothing is reported to a caller.
	/// </summary>
	public void Pingerror(){
		Debug.Log(string.Format("Test"));
		JSONObject data = new JSONObject();
		
		RequestFunction("pingerror", data, (bool isSuccess, string json) => {
			Debug.Log(string.Format("{0}", json));
			if(isSuccess){
				Debug.Log(true);
			} else {
				
			}
		});
	}
	
	//-----------------
	//Ads
	public void IncrementAds(NetworkResult sendResult){
		// The reply carries no data used here; only the presence of "error" decides between
		// Success and Fail.
		JSONObject data = new JSONObject {{"adsnumber", adsIndex}};
		
		RequestFunction("incrementads", data, (bool isSuccess, string json) => {
			Debug.Log(string.Format("IncrementAds {0}", json));
			if(isSuccess){
				
				// Parse the body and read its "result" object. Every handler below follows this
				// pattern and treats a result without an "error" key as success.
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				if(jsonResult.GetValue("error") == null){
					sendResult.Success();
				}else{
					sendResult.Fail();
				}
			} else {
				sendResult.Fail();
			}
		});		
	}
	
	public void GetAdsRandom(NetworkResult sendResult){
		JSONObject data = new JSONObject();
		
		RequestFunction("getadsrandom", data, (bool isSuccess, string json) => {
			Debug.Log(string.Format("GetAdsRandom {0}", json));
			if(isSuccess){
				
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				if(jsonResult.GetValue("error") == null){
					// The number arrives as a double and Convert.ToInt32 rounds it; data2 and
					// data3 become the image and link exposed through GetAdsImageURL and
					// GetAdsURL.
					adsIndex = Convert.ToInt32(jsonResult.GetNumber("data1"));
					adsImageURL = jsonResult.GetString("data2");
					adsURL = jsonResult.GetString("data3");
					sendResult.Success();
				}else{
					sendResult.Fail();
				}
			} else {
				sendResult.Fail();
			}
		});		
	}
	
	
	//Version-Monitoring-----------------
	public void CheckVersion(NetworkResult sendResult){
				JSONObject data = new JSONObject();
				
		RequestFunction("checkversion", data, (bool isSuccess, string json) => {
			if(isSuccess){
				
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				if(jsonResult.GetValue("error") == null){
					// When status is false the server is closed: the description and notification
					// 4 are shown, and neither Success nor Fail is called on sendResult.
					if(!jsonResult.GetBoolean("status")){
						Debug.Log(string.Format("Server maintenance!"));
						//close server
						notificationControl.SetDescriptionCloseServer(jsonResult.GetString("description"));
						notificationControl.ShowNotification (4);
					}else{
						//open server
						int androidversion = (int)jsonResult.GetNumber("android");
						if( bundle_version < androidversion){
							Debug.Log(string.Format("This is older version!"));
							oldversion = true;
							notificationControl.ShowNotification (0);
							sendResult.Success();
						}
						else{
							Debug.Log(string.Format("This is latest version!"));
							sendResult.Success();
						}
					}
				}else{
					sendResult.Fail();
				}
			} else {
				sendResult.Fail();
			}
		});
	}
	//------------------
	
	
	
	//Arhcer Guest Function!!!!
	public void CreateArcherGuest(string sid, NetworkResult sendResult, ActionCallback callback = null){
		// Sends the device uid with the social id; the language is always "english" on creation.
		JSONObject data = new JSONObject {{"uid", this.uid}, 
											{"sid", sid},
											{"language", "english"}
											};
		
		RequestFunction("createarcherstorage", data, (bool isSuccess, string json) => {
			Debug.Log(string.Format("{0}", json));
			if(isSuccess){
				
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				
				
				if(jsonResult.GetValue("error") == null){
					sendResult.Success();
					Debug.Log("Success");
					
					if(callback != null){
						callback();
					}
				}else if(jsonResult.GetString("error") == "already have user" || jsonResult.GetString("error") == "already have user social"){
					sendResult.Success();
					Debug.Log("Success");
					
					if(callback != null){
						callback();
					}
				}else{
					sendResult.Fail();
				}
			} else {
				sendResult.Fail();
			}
		});
	}
	
	public void LoadArcherGuest(string sid, NetworkResult sendResult, ActionCallback callback = null){
		JSONObject data = new JSONObject {{"uid", this.uid}, 
											{"sid", sid}
											};
		
		RequestFunction("loadarcherstorage", data, (bool isSuccess, string json) => {
			Debug.Log(string.Format("{0}", json));
			Debug.Log(isSuccess);
			// Set on every reply, successful or not, before any parsing.
			testFailed = true;
			if(isSuccess){
				
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				if(jsonResult.GetValue("error") != null){
					Debug.Log("Load Error : " + jsonResult.GetString("error"));
				}
				
				if(jsonResult.GetValue("error") == null){
					// A result with no error but no "uid" key is treated as a failure.
					if(jsonResult.GetValue("uid") != null){
						
						// With no playerInfo assigned, the reply is still reported as Success but
						// no values are copied.
						if(playerInfo != null){
							playerInfo.exp = (int)jsonResult.GetNumber("exp");
							playerInfo.hpPlus = (int)jsonResult.GetNumber("hpplus");
							playerInfo.atkPlus = (int)jsonResult.GetNumber("atkplus");
							playerInfo.defPlus = (int)jsonResult.GetNumber("defplus");
							
							// skillLevel must hold at least four entries.
							playerInfo.skillLevel[0] = (int)jsonResult.GetNumber("haveskillid0");
							playerInfo.skillLevel[1] = (int)jsonResult.GetNumber("haveskillid1");
							playerInfo.skillLevel[2] = (int)jsonResult.GetNumber("haveskillid2");
							playerInfo.skillLevel[3] = (int)jsonResult.GetNumber("haveskillid3");
							
							playerInfo.haveItemID[0] = (int)jsonResult.GetNumber("haveitemid0");
							playerInfo.gold = (int)jsonResult.GetNumber("gold");
							playerInfo.orb = (int)jsonResult.GetNumber("orb");
							playerInfo.unlockStage = (int)jsonResult.GetNumber("unlockstage");
							
							// Example: an unlockstage of 5 sets clearStage to 4.
							SystemSetingV001.clearStage = playerInfo.unlockStage - 1;
						
							
							// haveCard is first replaced by 30 zeros, so cards missing from the
							// reply, or a reply without "havecard", leave zeros. The loop writes
							// by index, so the server array must not be longer than 30.
							playerInfo.haveCard = new int[30];
							if( jsonResult.ContainsKey("havecard") ){
								JSONArray havecard  = jsonResult.GetArray("havecard");
								for(int i=0;i<havecard.Length;i++){
									playerInfo.haveCard[i] = (int)havecard[i].Number;
									Debug.Log("Do");
								}
								
							}
							
							playerInfo.language = jsonResult.GetString("language");
							
							playerInfo.RefreshValue();
						}
						
						sendResult.Success();
						if(callback != null){
							callback();
						}
					}else{
						sendResult.Fail();
					}
				}else{
					sendResult.Fail();
					Debug.Log("Fail............");
				}
			} else {
				// On failure, json is "Failed" or an exception message, not server JSON. The null
				// checks let text that parses to nothing fall through to Fail.
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject != null ? jsonObject.GetObject("result") : null;
				if(jsonResult != null && jsonResult.GetValue("error") != null){
					Debug.Log("Load Error : " + jsonResult.GetString("error") );
				}
				sendResult.Fail();
			}
		});
	}
	
	public void SaveArcherGuest(string sid, NetworkResult sendResult, ActionCallback callback = null){
		// Only its length is used, to fix the sent card array at exactly 30 entries. Example: a
		// 25-card haveCard sends its 25 values then 5 zeros, while a 40-card one sends only the
		// first 30.
		int[] getHaveCard = new int[30];
		
		JSONArray haveCardToSave = new JSONArray();
		for(int i=0;i<getHaveCard.Length;i++){
			if( i < playerInfo.haveCard.Length ){
				haveCardToSave.Add(playerInfo.haveCard[i]);
			}else{
				haveCardToSave.Add(0);
			}
		}
		
		// Field names match the ones LoadArcherGuest reads back, so a successful save followed by
		// a load restores these values.
		JSONObject data = new JSONObject {{"uid", this.uid}, 
											{"sid", sid},
											{"exp", playerInfo.exp},
											{"hpplus", playerInfo.hpPlus},
											{"atkplus", playerInfo.atkPlus},
											{"defplus", playerInfo.defPlus},
											{"haveskillid0", playerInfo.skillLevel[0]},
											{"haveskillid1", playerInfo.skillLevel[1]},
											{"haveskillid2", playerInfo.skillLevel[2]},
											{"haveskillid3", playerInfo.skillLevel[3]},
											{"haveitemid0", playerInfo.haveItemID[0]},
											{"gold", playerInfo.gold},
											{"orb", playerInfo.orb},
											{"unlockstage", playerInfo.unlockStage},
											{"havecard", haveCardToSave},
											{"language", playerInfo.language}
											};
		RequestFunction("savearcherstorage", data, (bool isSuccess, string json) => {
			Debug.Log(string.Format("Save {0}", json));
			if(isSuccess){
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				if(jsonResult.GetValue("error") == null){
					sendResult.Success();
					Debug.Log("ThisWork");
					
					if(callback != null){
						callback();
					}
				}else{
					sendResult.Fail();
				}
			} else {
				sendResult.Fail();
			}
		});
	}
	
	
	
	
	public void LoginSID(string sid, string sname, NetworkResult sendResult, ActionCallback callback = null){
		// Builds the same 30-entry card array as SaveArcherGuest.
		int[] getHaveCard = new int[30];	
		
		JSONArray haveCardToSave = new JSONArray(); 
		for(int i=0;i<getHaveCard.Length;i++){
			if( i < playerInfo.haveCard.Length ){
				haveCardToSave.Add(playerInfo.haveCard[i]);
			}else{
				haveCardToSave.Add(0);
			}
		}
		Debug.Log(haveCardToSave);
		
		
		// Same payload as SaveArcherGuest plus "sname".
		JSONObject data = new JSONObject {{"uid", this.uid}, 
											{"sid", sid},
											{"sname", sname},
											{"exp", playerInfo.exp},
											{"hpplus", playerInfo.hpPlus},
											{"atkplus", playerInfo.atkPlus},
											{"defplus", playerInfo.defPlus},
											{"haveskillid0", playerInfo.skillLevel[0]},
											{"haveskillid1", playerInfo.skillLevel[1]},
											{"haveskillid2", playerInfo.skillLevel[2]},
											{"haveskillid3", playerInfo.skillLevel[3]},
											{"haveitemid0", playerInfo.haveItemID[0]},
											{"gold", playerInfo.gold},
											{"orb", playerInfo.orb},
											{"unlockstage", playerInfo.unlockStage},
											{"havecard", haveCardToSave},
											{"language", playerInfo.language}
											};
		RequestFunction("loginsid", data, (bool isSuccess, string json) => {
			Debug.Log(string.Format("{0}", json));
			if(isSuccess){
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				
				if(jsonResult.GetValue("error") == null){
					sendResult.Success();
					
					if(callback != null){
						callback();
					}
				}else{
					sendResult.Fail();
				}
			} else {
				sendResult.Fail();
			}
		});
	}
	
	//Share time------------------
	public void LoadShareTime(string sid, NetworkResult sendResult, ActionCallback callback = null){
		JSONObject data = new JSONObject {{"uid", this.uid}, 
											{"sid", sid}
											};
		
		RequestFunction("loadsharetime", data, (bool isSuccess, string json) => {
			Debug.Log(string.Format("{0}", json));
			if(isSuccess){
				
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				if(jsonResult.GetValue("error") == null){
					// Results go into static SystemSetingV001 fields rather than into this object.
					SystemSetingV001.shareTime = (int)jsonResult.GetNumber("sharetime");
					SystemSetingV001.day = (int)jsonResult.GetNumber("day");
					sendResult.Success();
					
					if(callback != null){
						callback();
					}
				}else{
					sendResult.Fail();
				}
			} else {
				sendResult.Fail();
			}
		});
	}
	
	public void SaveShareTime(string sid, NetworkResult sendResult, ActionCallback callback = null){
		// day is the device's local day of the month, from 1 to 31, not a full date.
		JSONObject data = new JSONObject {{"uid", this.uid}, 
											{"sid", sid},
											{"sharetime", SystemSetingV001.shareTime },
											{"day", DateTime.Now.Day }
											};
		
		RequestFunction("savesharetime", data, (bool isSuccess, string json) => {
			Debug.Log(string.Format("{0}", json));
			if(isSuccess){
				
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				if(jsonResult.GetValue("error") == null){
					sendResult.Success();
					
					if(callback != null){
						callback();
					}
				}else{
					sendResult.Fail();
				}
			} else {
				sendResult.Fail();
			}
		});
	}
	
	
	public void IncrementShareTime(string sid, NetworkResult sendResult, ActionCallback callback = null){
		
		JSONObject data = new JSONObject {{"uid", this.uid}, 
											{"sid", sid}
											};
		
		RequestFunction("incrementsharetime", data, (bool isSuccess, string json) => {
			Debug.Log(string.Format("{0}", json));
			if(isSuccess){
				
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				if(jsonResult.GetValue("error") == null){
					// The local count changes only after the server confirms, so a failed request
					// leaves it unchanged.
					SystemSetingV001.shareTime ++;
					sendResult.Success();
					
					if(callback != null){
						callback();
					}
				}else{
					sendResult.Fail();
				}
			} else {
				sendResult.Fail();
			}
		});
	}
	
	public void ResetShareTime(string sid, NetworkResult sendResult, ActionCallback callback = null){
		// When CheckTimeShare is false no request is sent. sendResult.Success then runs at once on
		// the caller's thread rather than through the queue, and callback is not invoked.
		if(SystemSetingV001.CheckTimeShare()){
			Debug.Log("YES");
			// Only the day is sent; the local SystemSetingV001.shareTime is not changed here.
			JSONObject data = new JSONObject {{"uid", this.uid}, 
												{"sid", sid},
												{"day", DateTime.Now.Day }
												};
			
			RequestFunction("resetsharetime", data, (bool isSuccess, string json) => {
				Debug.Log(string.Format("{0}", json));
				if(isSuccess){
					
					JSONObject jsonObject = JSONObject.Parse(json);
					JSONObject jsonResult = jsonObject.GetObject("result");
					if(jsonResult.GetValue("error") == null){
						sendResult.Success();
						
						if(callback != null){
							callback();
						}
					}else{
						sendResult.Fail();
					}
				} else {
					sendResult.Fail();
				}
			});
		}
		else{
			sendResult.Success();
		}
	}
	//------------------
	
	
	//===========
	//Leaderboard
	public void Thisweek(NetworkResult sendResult){
		JSONObject data = new JSONObject();
				
		RequestFunction("thisweek", data, (bool isSuccess, string json) => {
			if(isSuccess){
				
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				if(jsonResult.GetValue("error") == null){
					// Cached for GetThisweek.
					thisweek = (int)jsonResult.GetNumber("week");
					Debug.Log ("thisweek : " + thisweek);
					sendResult.Success();
				}else{
					sendResult.Fail();
				}
			} else {
				sendResult.Fail();
			}
		});
	}
	
	
	//Leaderboard
	public void Reportleaderboard(string sid, string sname, int wave, float time, int myweek, int myrank, NetworkResult sendResult, ActionCallback callback = null){
		// Unlike the storage calls, no device uid is sent; only sid identifies the player in this
		// request.
		JSONObject data = new JSONObject {{"sid", sid},
											{"sname", sname},
											{"wave", wave},
											{"time", time},
											{"myweek", myweek},
											{"myrank", myrank}};
		
		RequestFunction("reportleaderboard", data, (bool isSuccess, string json) => {
			
			Debug.Log(string.Format("{0}", json));
			if(isSuccess){
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				if(jsonResult.GetValue("error") == null){
					sendResult.Success();
					if(callback != null){
						callback();
					}
				}else{
					sendResult.Fail();
				}
			} else {
				sendResult.Fail();
			}
		});
		
		
		
		
	}
	
	
	
	/// <summary>
	/// Parallel arrays filled by Getleaderboardscore, where index i of each array comes from index
	/// i of the matching reply array.
	/// </summary>
	private string[] leaderboard_sid;
	private int[] leaderboard_wave;
	private float[] leaderboard_time;
	private int[] leaderboard_week;
	
	public string[] GetLeaderboard_sid {
		get {
			return leaderboard_sid;
		}
	}
	public int[] GetLeaderboard_wave {
		get {
			return leaderboard_wave;
		}
	}
	public float[] GetLeaderboard_time {
		get {
			return leaderboard_time;
		}
	}
	public int[] GetLeaderboard_week {
		get {
			return leaderboard_week;
		}
	}
	
	
	/// <summary>
	/// Unlike the other handlers, this one does not check for an "error" key before reading the
	/// arrays.
	/// </summary>
	public void Getleaderboardscore(NetworkResult sendResult){
		
		JSONObject data = new JSONObject{};	
		
		RequestFunction("getleaderboardscore", data, (bool isSuccess, string json) => {
			
			Debug.Log(string.Format("{0}", json));
			
			if(isSuccess){
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				
				JSONArray tmp_sid  = jsonResult.GetArray("sid");
				JSONArray tmp_wave  = jsonResult.GetArray("wave");
				JSONArray tmp_time  = jsonResult.GetArray("time");
				JSONArray tmp_week  = jsonResult.GetArray("week");
				
				leaderboard_sid = new string[tmp_sid.Length ];
				leaderboard_wave = new int[tmp_wave.Length ];
				leaderboard_time = new float[tmp_time.Length ];
				leaderboard_week = new int[tmp_week.Length ];
				
				// The loop is bounded by the sid array while each array is sized from its own
				// length, so wave, time and week must each be at least as long as sid.
				for(int i=0; i < jsonResult.GetArray("sid").Length; i++ ){
					leaderboard_sid[i] = tmp_sid[i].Str;
					leaderboard_wave[i] = (int)tmp_wave[i].Number;
					leaderboard_time[i] = (float)tmp_time[i].Number;
					leaderboard_week[i] = (int)tmp_week[i].Number;
				}
				
				Debug.Log("objInside_sid : " + leaderboard_sid);
				Debug.Log("objInside_wave : " + leaderboard_wave);
				Debug.Log("objInside_time : " + leaderboard_time);
				Debug.Log("objInside_week : " + leaderboard_week);
				
				
				sendResult.Success();
			} else {
				sendResult.Fail();
			}
		});
	}
	
	
	public void Getleaderboardscore_player(string sid, NetworkResult sendResult){
		
		JSONObject data = new JSONObject{{"sid", sid}};	
		
		RequestFunction("getleaderboardscorewithid", data, (bool isSuccess, string json) => {
			Debug.Log(string.Format("{0}", json));
			if(isSuccess){
				
				JSONObject jsonObject = JSONObject.Parse(json);
				JSONObject jsonResult = jsonObject.GetObject("result");
				
				if(jsonResult.GetValue("error") == null){
					
					// Values are copied only when the result has a "wave" key; otherwise Success
					// is still reported and the previous values on JalnovexFacebookAPI.Instance
					// remain.
					if(jsonResult.GetValue("wave") != null){
						JalnovexFacebookAPI.Instance.userScoreWave = (int)jsonResult.GetNumber("wave");
						JalnovexFacebookAPI.Instance.userScoreTime = (float)jsonResult.GetNumber("time");
						JalnovexFacebookAPI.Instance.userMyWeekly = (int)jsonResult.GetNumber("myweek");
						JalnovexFacebookAPI.Instance.userMyRank = (int)jsonResult.GetNumber("myrank");
					}
					
					
					sendResult.Success();
				}else{
					sendResult.Fail();
				}
			} else {
				sendResult.Fail();
			}
		});
	}	
	
	/// <summary>
	/// Parameterless follow-up that the request methods call after sendResult.Success, on the main
	/// thread.
	/// </summary>
	public delegate void ActionCallback ();
	
	public delegate void ActionSuccessCallback(bool isSuccess);
}
