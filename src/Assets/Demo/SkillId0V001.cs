/*
 * On Awake, marks this object's ArrowStatV001 as immortal.
 */
using UnityEngine;

public class SkillId0V001 : MonoBehaviour {

	void Awake () {
		GetComponent<ArrowStatV001>().immortalObject = true;
	}
}
