/*
 * Keeps one persistent holder for Facebook profile and friend data. Instance creates an object
 * carrying this component when none exists. Awake keeps the first instance across scene loads and
 * destroys the whole GameObject of any later one.
 */
using UnityEngine;
using System.Collections.Generic;

public class JalnovexFacebookAPI : MonoBehaviour {

	[System.Serializable]
	public class FriendData {
		public string profileId;
		public string profileName;
		public Texture profilePicture;
		public int wave;
		public float time;
	}

	public string userProfileID;
	public string userProfileName;
	public Texture userProfilePicture;
	public int userScoreWave;
	public float userScoreTime;
	public int userMyWeekly;
	public int userMyRank;
	public List<FriendData> friendDataList = new List<FriendData>();

	private static JalnovexFacebookAPI _instance = null;

	public static JalnovexFacebookAPI Instance
	{
		get
		{
			if (!_instance) RequestInstance();
			return _instance;
		}
	}

	private static void RequestInstance(){
		GameObject go = new GameObject("JalnovexFacebookAPI");
		_instance = go.AddComponent<JalnovexFacebookAPI>();
	}

	void Awake ()
	{
		// AddComponent runs Awake before RequestInstance stores the result, so _instance is still
		// null here and the new object registers itself.
		if (_instance) Destroy(this.gameObject);
		else {
			_instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
}
