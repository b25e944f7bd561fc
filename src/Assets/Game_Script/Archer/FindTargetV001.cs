/*
 * Chooses the lane the archer aims at. The aim angle, as seen from the player, moves with the drag
 * and stays between the first and last spawn angles; the lane whose spawn angle is nearest becomes
 * pointInLane. The first object in that lane's LaneLiberyV001 list becomes target, and without one
 * the pointer sits on the lane's move point. The class also collects each lane's front object,
 * builds two-point arrow paths and turns the player and stretches the line toward the pointer.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindTargetV001 : MonoBehaviour {
	public Transform player;
	public LaneLiberyV001 laneLibery;
	public GameObject pointer;
	public Transform line;
	public float sensitivity;
	[HideInInspector]
	public GameObject target;
	[HideInInspector]
	public List<GameObject> InFrontTarget = new List<GameObject>();

	EnemyToPointV001 enemyToPoint = new EnemyToPointV001();
	int pointInLane;
	float aimAngle;

	public int GetPointInLane {
		get { return pointInLane; }
	}

	void Start () {
		// Starts on the middle lane: 5 spawns give lane 2 by integer division.
		pointInLane = laneLibery.spawn.Length / 2;
		aimAngle = LaneAngle(pointInLane);
		pointer.transform.position = enemyToPoint.GetToMoveOnLane(pointInLane);
	}

	float LaneAngle (int lane) {
		return AngleTo(laneLibery.spawn[lane].transform.position);
	}

	float AngleTo (Vector3 position) {
		// Atan2(dx, dy) measures from straight up and grows toward +x: a point at (1, 1) from the
		// player gives 45.
		return Mathf.Atan2(position.x - player.position.x, position.y - player.position.y) * Mathf.Rad2Deg;
	}

	GameObject InFront (int lane) {
		if (laneLibery.lane[lane].Count > 0) {
			return laneLibery.lane[lane][0];
		}
		return null;
	}

	public void SearchTarget (Vector3 beginPosition, Vector3 dragPosition) {
		// The drag adds (drag x − begin x) × sensitivity degrees.
		aimAngle = Mathf.Clamp(aimAngle + (dragPosition.x - beginPosition.x) * sensitivity, LaneAngle(0), LaneAngle(laneLibery.spawn.Length - 1));
		for (int i = 0; i < laneLibery.spawn.Length; i++) {
			// The comparison is strict, so on a tie the lane already chosen is kept.
			if (Mathf.Abs(LaneAngle(i) - aimAngle) < Mathf.Abs(LaneAngle(pointInLane) - aimAngle)) {
				pointInLane = i;
			}
		}

		target = InFront(pointInLane);
		if (target != null) {
			pointer.transform.position = target.transform.position;
		}
		else {
			pointer.transform.position = enemyToPoint.GetToMoveOnLane(pointInLane);
		}
	}

	public void SearchAllTarget () {
		InFrontTarget.Clear();
		for (int i = 0; i < laneLibery.spawn.Length; i++) {
			if (InFront(i) != null) {
				InFrontTarget.Add(InFront(i));
			}
		}
	}

	public Vector3[] GetTargetAttack (Vector3 position) {
		return GetAllPath(position, pointInLane);
	}

	public Vector3[] GetAllPath (Vector3 position, int lane) {
		return new Vector3[] { position, laneLibery.spawn[lane].transform.position };
	}

	public void CalculatePointerToPlayerLook () {
		// Negated because this angle grows clockwise, while a z rotation grows counter-clockwise.
		player.rotation = Quaternion.Euler(0, 0, -AngleTo(pointer.transform.position));
	}

	public void CalculateLineBetweetPoint () {
		// The line is centred between the two points, faces the pointer, and its y scale is set to
		// their distance.
		line.position = (player.position + pointer.transform.position) * 0.5f;
		line.rotation = Quaternion.Euler(0, 0, -AngleTo(pointer.transform.position));
		line.localScale = new Vector3(line.localScale.x, Vector3.Distance(player.position, pointer.transform.position), line.localScale.z);
		line.gameObject.SetActive(true);
	}
}
