/*
 * Tests connectivity by opening a read stream to probeURL. It returns true when the request opens
 * and false on any exception. The instance is a persistent singleton, created on demand by
 * Instance when none exists, and Awake destroys any duplicate.
 */
using UnityEngine;
using System.IO;
using System.Net;
using PlayerIOClient;

public class CheckInternetV001 : MonoBehaviour {

	WebClient client;
	Stream stream;

	public static GameObject notification;
	public string probeURL = "http://connectivity-check.example/";
	private static CheckInternetV001 _instance = null;
	
	public static void Log(string _text){ Debug.Log(_text); }
	
	public static CheckInternetV001 Instance
	{
		get
		{
			if (!_instance) RequestInstance();
			return _instance;
		}
	}
	
	private static void RequestInstance(){
		GameObject go = new GameObject("CheckInternetAPI");
		_instance = go.AddComponent<CheckInternetV001>();
	}
	
	void Awake ()
	{
		if (_instance) Destroy(this.gameObject);
		else {
			_instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}

	public bool CheckInternet () {   
		try
		{
			
			client = new WebClient();
			// This is a blocking network call on the caller's thread, so a slow probe stalls the
			// frame.
			stream = client.OpenRead(probeURL);
			return true;
		}
		catch
		{
			return false;
		}
		finally
		{
			// Runs on both success and failure, so the client and any opened stream are released
			// either way.
			if(client != null) client.Dispose();
			if(stream != null) stream.Dispose();
		}
	}
}
