/*
 * Each LateUpdate the camera eases toward farPlace, or nearPlace after ZoomIn; while dodge is set
 * it adds the archer's offset from its Start position.
 */
using UnityEngine;

public class ArcherFollowCameraV001 : MonoBehaviour {
	public Transform archer;
	public Transform nearPlace;
	public Transform farPlace;
	public float speed;

	Transform place;
	Vector3 idlePosition;
	bool dodge;

	void Start () {
		place = farPlace;
		idlePosition = archer.position;
	}

	void LateUpdate () {
		Vector3 follow = Vector3.zero;
		if (dodge) {
			follow = archer.position - idlePosition;
		}
		// Lerp closes a share of the remaining gap each frame: speed 5 at 0.02 s closes 10%.
		transform.position = Vector3.Lerp(transform.position, place.position + follow, speed * Time.deltaTime);
	}

	public void ZoomIn () {
		place = nearPlace;
	}

	public void ZoomOut () {
		place = farPlace;
	}

	public void SetDodgeIdle (bool dodgeIdle) {
		dodge = dodgeIdle;
	}
}
