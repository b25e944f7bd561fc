/*
 * Fades the Image's alpha toward maxFade or 0 by speedFade per second after FadeTo, and GetFinish
 * reports when it is done. speedFade starts at 0, so SetSpeedFade must come first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageAnimationV001 : MonoBehaviour {
	public float maxFade = 1;

	private Image image;
	private float speedFade;
	private bool fadeIn;
	private bool finish;

	public float SetSpeedFade{set {speedFade = value;}}
	public bool GetFinish{get {return finish;}}

	void Awake()
	{
		image = GetComponent<Image>();
		finish = true;
	}

	void Update()
	{
		if (!finish) {
			Color color = image.color;
			float target = fadeIn ? maxFade : 0;
			float step = speedFade * Time.deltaTime;
			// Snaps to the target once within one step: alpha 0.95, target 1 and step 0.1 land on
			// 1 and finish.
			if (color.a < target - step) {
				color.a += step;
			} else if (color.a > target + step) {
				color.a -= step;
			} else {
				color.a = target;
				finish = true;
			}
			image.color = color;
		}
	}

	public void FadeTo(bool fade)
	{
		fadeIn = fade;
		finish = image.color.a == (fade ? maxFade : 0);
	}
}
