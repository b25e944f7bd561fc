/*
 * During a drag, tilts this object about z by minus the DragRotateInputV001 angle, starting from
 * its Awake rotation; ReStart restores that rotation only when no drag is running.
 */
using UnityEngine;

public class DragRotateControllerV001 : MonoBehaviour {
	public DragRotateInputV001 dragRotateInput;

	Vector3 startAngles;

	void Awake () {
		startAngles = transform.rotation.eulerAngles;
	}

	void Update () {
		if (dragRotateInput.GetDrag) {
			transform.rotation = Quaternion.Euler(startAngles.x, startAngles.y, startAngles.z - dragRotateInput.GetAngle);
		}
	}

	public void ReStart () {
		if (!dragRotateInput.GetDrag) {
			transform.rotation = Quaternion.Euler(startAngles);
		}
	}
}
