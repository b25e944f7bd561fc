/*
 * Per-enemy numbers; inLane picks the lane end point the enemy walks toward.
 */
using UnityEngine;

public class EnemyStatV001 : MonoBehaviour {
	public float hp;
	public float atk;
	public float def;
	public float speed;
	public float delayAttack;
	public int gold;
	public int exp;
	public StatusAlimentsData statusAliment;
	public bool boss;
	[HideInInspector]
	public int inLane;
}
