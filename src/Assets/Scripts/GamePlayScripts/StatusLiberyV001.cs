/*
 * Holds inspector references to freeze and poison GameObjects.
 */
using UnityEngine;

public class StatusLiberyV001 : MonoBehaviour {
	public GameObject freeze;
	public GameObject poison;
}
