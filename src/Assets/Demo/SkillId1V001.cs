/*
 * Holds the arrow's status ailment, Poison unless changed.
 */
using UnityEngine;

public class SkillId1V001 : MonoBehaviour {
	public StatusAliments statusAliment = StatusAliments.Poison;
}
