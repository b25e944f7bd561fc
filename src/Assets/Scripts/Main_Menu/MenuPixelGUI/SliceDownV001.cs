/*
 * Animates a drop-down menu: TriggerButton toggles the direction in which a shared rate eases
 * between 0 and 1. That rate rotates the main button up to 180 degrees and slides each child
 * button down from the main button's start position.
 */
using UnityEngine;

public class SliceDownV001 : MonoBehaviour {
	public RectTransform Mainbutton;
	public RectTransform[] button;
	public float padder;
	public float speed;
	private bool trigger;
	/// <summary>
	/// Progress from 0 (closed) to 1 (open); it can overshoot slightly, which the clamping Lerp
	/// calls absorb.
	/// </summary>
	private float rate;
	private Quaternion off = Quaternion.Euler (0, 0, 0);
	private Quaternion on = Quaternion.Euler (0, 0, 180);
	private Vector3 originPosition;
	// Use this for initialization
	void Start () {
		originPosition = Mainbutton.localPosition;
	}
	// Update is called once per frame
	void Update () {
		if (trigger == false) {
			SliceUP();
		} else {
			SliceDown();
		}
		Mainbutton.rotation = Quaternion.Lerp (off, on, rate);
		for (int i = 0; i < button.Length; i++) {
			// Button i ends (i+1)*(height+padder) below the origin; for example, height 30, padder
			// 5 and i 1 give 70.
			button[i].localPosition = Vector3.Lerp(originPosition , originPosition + new Vector3(0 , 0 - ((button[i].sizeDelta.y * (i+1)) + padder*(i+1)),0), rate);
		}
	}
	private void SliceDown(){
		if (rate < 1) {
			rate += Time.deltaTime*speed;
		}
	}
	private void SliceUP(){
		if (rate > 0) {
			rate -= Time.deltaTime*speed;
		}
	}
	public void TriggerButton(){
		if (trigger) {
			trigger = false;
		} else {
			trigger = true;
		}
	}
	public void CloseButton(){
		trigger = false;
	}
}
