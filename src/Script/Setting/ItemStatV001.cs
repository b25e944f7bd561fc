/*
 * Plain data set in the inspector, with no behavior.
 */
using UnityEngine;

public class ItemStatV001 : MonoBehaviour {
	public int gold;
	public int orb;
	public int itemId;
	public bool[] cardType;
}
