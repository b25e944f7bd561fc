using UnityEngine;

public class DragRotateControllerV001 : MonoBehaviour {
	public DragRotateInputV001 dragRotateInput;
	public float speed;

	Vector3 startAngles;

	void Awake () {
		startAngles = transform.rotation.eulerAngles;
	}

	void Update () {
		Quaternion turn = Quaternion.Euler(startAngles.x, startAngles.y, startAngles.z - dragRotateInput.GetAngle);
		transform.rotation = Quaternion.Lerp(transform.rotation, turn, speed * Time.deltaTime);
	}

	public void ReStart () {
		transform.rotation = Quaternion.Euler(startAngles);
	}
}
