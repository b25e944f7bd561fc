/*
 * Awake records each touch control's local position as the right-hand layout. SetHand mirrors x
 * from that saved copy when SystemSetingV001.handControl is true, turning 300 into -300, so
 * repeated calls never flip twice. CanTouch shows or hides all controls.
 */
using UnityEngine;

public class SetControllerV001 : MonoBehaviour {
	public GameObject[] touchControl;

	private Vector3[] rightHandPos;

	void Awake()
	{
		rightHandPos = new Vector3[touchControl.Length];
		for (int i = 0; i < touchControl.Length; i++) {
			rightHandPos[i] = touchControl[i].transform.localPosition;
		}
	}

	public void SetHand()
	{
		for (int i = 0; i < touchControl.Length; i++) {
			float x = SystemSetingV001.handControl ? -rightHandPos[i].x : rightHandPos[i].x;
			touchControl[i].transform.localPosition = new Vector3(x, rightHandPos[i].y, rightHandPos[i].z);
		}
	}

	public void CanTouch(bool touch)
	{
		for (int i = 0; i < touchControl.Length; i++) {
			touchControl[i].SetActive(touch);
		}
	}
}
