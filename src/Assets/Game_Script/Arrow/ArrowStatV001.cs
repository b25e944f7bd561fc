/*
 * Per-arrow numbers: ArrowViewV001 reads speed, and ControlDamageV001 reads the attack and status
 * values.
 */
using UnityEngine;

public class ArrowStatV001 : MonoBehaviour {
	public float atk;
	public float swingAtk;
	public float speed;
	public float statusAtk;
	public float statusLongTime;
	public int lane;
	public bool immortalObject;
}
