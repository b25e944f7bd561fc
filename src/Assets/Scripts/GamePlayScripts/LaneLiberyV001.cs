/*
 * Per-lane spawn points and object lists; Awake makes one empty list per spawn, so lane[i] matches
 * spawn[i].
 */
using UnityEngine;
using System.Collections.Generic;

public class LaneLiberyV001 : MonoBehaviour {
	public GameObject[] spawn;
	public List<GameObject>[] lane;

	void Awake() {
		lane = new List<GameObject>[spawn.Length];
		for (int i = 0; i < spawn.Length; i++) {
			lane[i] = new List<GameObject>();
		}
	}
}
