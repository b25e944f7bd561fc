/*
 * Turns horizontal touch movement into an angle kept within ±maxAngle: CalculateOnStart zeroes it,
 * and each LateUpdate adds (drag x − begin x) × sensitivity.
 */
using UnityEngine;

public class DragRotateInputV001 : MonoBehaviour {
	[HideInInspector]
	public Vector3 beginTouchPos;
	[HideInInspector]
	public Vector3 dragTouchPos;
	public float sensitivity;
	public float maxAngle;

	bool drag;
	float angle;

	public bool GetDrag {
		get { return drag; }
	}

	public float GetAngle {
		get { return angle; }
	}

	void LateUpdate () {
		if (drag) {
			angle = Mathf.Clamp(angle + (dragTouchPos.x - beginTouchPos.x) * sensitivity, -maxAngle, maxAngle);
		}
	}

	public void CalculateOnStart () {
		drag = true;
		angle = 0;
	}

	public void CalculateOnEnd () {
		drag = false;
	}

	public void Reset () {
		// The angle accumulates, so moving the begin point here makes the next frame add only new
		// movement.
		beginTouchPos = dragTouchPos;
	}
}
