/*
 * Once this arrow's view reports finished, it searches targets and spawns one rain arrow per
 * target in front of the player. Each rain arrow starts 300 units back on z from its target, has a
 * path of that one point, and copies this arrow's attack, swing attack and the target's lane.
 */
using UnityEngine;

public class SkillId3V001 : MonoBehaviour {
	const float rainHeight = 300f;

	public GameObject arrowRain;

	void LateUpdate () {
		if (GetComponent<ArrowViewV001>().GetFinish) {
			ArrowStatV001 arrowStat = GetComponent<ArrowStatV001>();
			FindTargetV001 findTarget = GameObject.FindGameObjectWithTag("Player").GetComponent<ArcherControllerV001>().findTarget;
			findTarget.SearchAllTarget();
			foreach (GameObject target in findTarget.InFrontTarget) {
				GameObject rain = Instantiate(arrowRain, target.transform.position + new Vector3(0, 0, -rainHeight), Quaternion.identity) as GameObject;
				rain.GetComponent<ArrowViewV001>().path = new Vector3[] { target.transform.position };
				ArrowStatV001 rainStat = rain.GetComponent<ArrowStatV001>();
				rainStat.atk = arrowStat.atk;
				rainStat.swingAtk = arrowStat.swingAtk;
				rainStat.lane = target.GetComponent<EnemyStatV001>().inLane;
			}
		}
	}
}
