using UnityEngine;

public class ChargePicProfileV001 : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		// Copies the picture every frame once it exists, so a newer picture replaces an older one.
		if (JalnovexFacebookAPI.Instance.userProfilePicture != null) {
			GetComponent<UnityEngine.UI.RawImage> ().texture = JalnovexFacebookAPI.Instance.userProfilePicture;
		}
	}
}
