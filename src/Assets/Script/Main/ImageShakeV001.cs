/*
 * Shakes this object around its rest position for shakeLongTime seconds, flipping side every
 * frame, then restores the position and sets finish.
 */
using UnityEngine;

public class ImageShakeV001 : MonoBehaviour {
	public float shakeLongTime;
	public float shakePower;

	private Vector3 originPosition;
	private float shakeTimer;
	private float side = 1;
	private bool shaking;
	private bool finish;

	public bool GetFinish{get {return finish;}}

	void Update()
	{
		if (shaking) {
			shakeTimer += Time.deltaTime;
			if (shakeTimer < shakeLongTime) {
				side = -side;
				transform.localPosition = originPosition + new Vector3(shakePower * side, shakePower * side * 0.5f, 0);
			} else {
				transform.localPosition = originPosition;
				shaking = false;
				finish = true;
			}
		}
	}

	public void FixShaking()
	{
		// The origin is recorded only when no shake is running, so a restart mid-shake keeps the
		// true rest position.
		if (!shaking)
			originPosition = transform.localPosition;
		shakeTimer = 0;
		shaking = true;
		finish = false;
	}
}
