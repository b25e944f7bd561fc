/*
 * Returns the point 150 units from the player toward a lane's spawn point. It needs Player- and
 * Director-tagged objects in the scene.
 */
using UnityEngine;

public class EnemyToPointV001 {
	const float distanceFromPlayer = 150f;

	public Vector3 GetToMoveOnLane(int lane) {
		Vector3 player = GameObject.FindGameObjectWithTag("Player").transform.position;
		Vector3 spawn = GameObject.FindGameObjectWithTag("Director").GetComponent<GamePlayDirectorV001>().spawnControl.laneLibery.spawn[lane].transform.position;
		return player + (spawn - player).normalized * distanceFromPlayer;
	}
}
