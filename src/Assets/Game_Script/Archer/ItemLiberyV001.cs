/*
 * Item tables indexed by itemID. Using an item heals maxHp × healRate, removes one from
 * playerInfo's stock and copies the new count into archerStat.
 */
using UnityEngine;

public class ItemLiberyV001 : MonoBehaviour {
	public float[] coolDown;
	public float[] healRate;

	public float GetCoolDownSkill (int itemID) {
		return coolDown[itemID];
	}

	public void PlayerUseItem (int itemID, ArcherStatV001 archerStat) {
		archerStat.HP += archerStat.maxHp * healRate[itemID];
		archerStat.playerInfo.haveItemID[itemID]--;
		archerStat.haveItemID[itemID] = archerStat.playerInfo.haveItemID[itemID];
	}
}
