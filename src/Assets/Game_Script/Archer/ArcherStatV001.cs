/*
 * Holds the archer's live numbers. RefreshValue copies hp, atk, def, crit rate, skill levels and
 * the item 0 count from PlayerInfoV001, while the controller advances and resets the cooldown and
 * attack-delay counters kept here.
 */
using UnityEngine;

public class ArcherStatV001 : MonoBehaviour {
    public PlayerInfoV001 playerInfo;

    [HideInInspector]
    public float maxHp;
    [HideInInspector]
    public float hp;
    [HideInInspector]
    public float atk;
    [HideInInspector]
    public float def;
    [HideInInspector]
    public float delayAttackTimer;
    public float delayAttack;
    [HideInInspector]
    public float crirate;
    public float swingDmg;
    public float height;

    public int skill0Id;
    public int skill1Id;
    public int skill2Id;
    public int skill3Id;
    public int skillLvId0;
    public int skillLvId1;
    public int skillLvId2;
    public int skillLvId3;
    public float cooldownSkill0;
    public float cooldownSkill1;
    public float cooldownSkill2;
    public float cooldownSkill3;
    public float cooldownItem;
    public int[] haveItemID;

    public GameObject[] effectPlayer;

    public float HP {
        get { return hp; }
        set { hp = value; }
    }

    public float ATK {
        get { return atk; }
        set { atk = value; }
    }

    public float DEF {
        get { return def; }
        set { def = value; }
    }

    public float CriRate {
        get { return crirate; }
        set { crirate = value; }
    }

    void CheckPlayerEffect() {
        // A level above 39 spawns effectPlayer[1], levels 20 to 39 spawn effectPlayer[0], and
        // lower levels spawn nothing. For example, level 25 gets element 0.
        if (playerInfo.lv > 39) {
            Instantiate(effectPlayer[1]);
        }
        else if (playerInfo.lv > 19) {
            Instantiate(effectPlayer[0]);
        }
    }

    /// <summary>
    /// The controller takes HP as its max at Start, so a higher hp set here later is clamped back
    /// to that max by HpUpdate. Only item slot 0 is copied.
    /// </summary>
    public void RefreshValue() {
        hp = playerInfo.hp + playerInfo.hpPlus;
        atk = playerInfo.atk + playerInfo.atkPlus;
        def = playerInfo.def + playerInfo.defPlus;
        skillLvId0 = playerInfo.skillLevel[0];
        skillLvId1 = playerInfo.skillLevel[1];
        skillLvId2 = playerInfo.skillLevel[2];
        skillLvId3 = playerInfo.skillLevel[3];
        haveItemID[0] = playerInfo.haveItemID[0];
        crirate = playerInfo.crirate;
        CheckPlayerEffect();
    }
}
