/*
 * Writes "Version" plus the application version, and optionally the device unique identifier, into
 * this object's Text component at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowVersionV001 : MonoBehaviour {

	public bool showuid;

    private string version;

	// Use this for initialization
	void Start () {
        version = Application.version;
        GetComponent<Text>().text = "Version " + version;

        if (showuid)
        {
            GetComponent<Text>().text = "Version " + version + " UID " + SystemInfo.deviceUniqueIdentifier;
        }
	}
}
