/*
 * When initialization is called, copies its level, remaining exp and next-level values into the
 * given PlayerInfoV001.
 */
using UnityEngine;

public class AllTest : MonoBehaviour {
	public PlayerInfoV001 playerInfo;
	public int lv;
	public int remainingExp;
	public int nextLv;

	public void initialization()
	{
		playerInfo.lv = lv;
		playerInfo.remainingExp = remainingExp;
		playerInfo.nextLv = nextLv;
	}
}
