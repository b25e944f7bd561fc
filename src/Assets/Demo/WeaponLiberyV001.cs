/*
 * Spawns arrow projectiles for a normal shot and for skills 0 to 3. It sets each arrow's path,
 * speed, damage and lane on ArrowStatV001 and ArrowViewV001, and attaches skill-specific
 * components to the arrow. Fire and UseSkill both call UseThisArrow first, so useThisArrow is the
 * base arrow prefab unless an upgraded prefab is chosen by skill level. Damage is doubled by
 * ChargeDamage at full charge. Cooldowns come from playerInfo.skillLevel. Aim previews go through
 * FindTargetV001 and DrawAimV001.
 */
using UnityEngine;

public class WeaponLiberyV001 : MonoBehaviour {

	//ลูกศร
	private const float offsetDistance = 1.3f;
    public PlayerInfoV001 playerInfo;
    public GameObject arrow;
    public GameObject arrow02;
    public GameObject arrow03;
    public GameObject arrow04;
    public GameObject arrowRain;
    public FindTargetV001 findTarget;

    public GameObject skill0Particle;
    public GameObject skill1Particle;


    public LaneLiberyV001 laneLibery;

    private GameObject useThisArrow;
    /// <summary>
    /// Rotated by the origin's rotation and scaled by offsetDistance; with identity rotation the
    /// arrow appears at origin + (0.13, 1.105, 0.39).
    /// </summary>
    private Vector3 offsetVector = new Vector3(0.1f,0.85f,0.3f);

    /// <summary>
    /// Supplies per-lane positions used when skill 2 places its five arrows.
    /// </summary>
    EnemyToPointV001 enemyToPoint = new EnemyToPointV001();

    /// <summary>
    /// Yaw-only rotation facing from one point toward another in the XZ plane. Atan2(dx, dz) is 0
    /// degrees along +z and 90 along +x; dx = 1, dz = 1 gives 45.
    /// </summary>
    Quaternion FindDeg(Vector3 from, Vector3 to)
    {
        float dx = to.x - from.x;
        float dz = to.z - from.z;
        float rad = Mathf.Atan2(dx, dz);
        float deg = Mathf.Rad2Deg * rad;
        float yaw = deg * 1.0f; //ระยะห่างต่อ 1 หน่วย
        return Quaternion.Euler(0f, yaw, 0f);
    }
    
    //เพิ่ม Dmg ของลูกศรเต็มหลอด
    float ChargeDamage(float dmg, float charge, float chargeMax)
    {
        // Uses exact float equality, so only a charge that equals chargeMax exactly doubles the
        // damage; dmg 10 then becomes 20.
        if(charge == chargeMax)
        {
            return dmg * 2;
        }
        else
        {
            return dmg;
        }
    }

    //เลือกลูกศร
    public void Fire(GameObject origin, float dmg, float swingDmg, float charge, float chargeMax)
    {
        // Sets useThisArrow before it is instantiated.
        UseThisArrow();

        //ตำแหน่งลูกศรโผล่
        Vector3 pos = origin.transform.position + origin.transform.rotation * offsetVector * offsetDistance;

        //สร้างลูกศร
        GameObject tmpObj = Instantiate(useThisArrow, pos, Quaternion.identity)as GameObject;
        // The path starts from the spawn point and comes from FindTargetV001's current target.
        ArrowViewV001 av = tmpObj.GetComponent<ArrowViewV001>();
        av.path = findTarget.GetTargetAttack(pos);

        // In this branch ChargeDamage always returns double the damage, and CreateFullCharge marks
        // the arrow as fully charged.
        if(charge == chargeMax)
        {
            //Sample arrow full charge
            tmpObj.GetComponent<ArrowBehaviourV001>().CreateFullCharge();
            tmpObj.GetComponent<ArrowStatV001>().atk = ChargeDamage(dmg, charge, chargeMax);
        }
        else
        {
            //Sample arrow normal
            tmpObj.GetComponent<ArrowStatV001>().atk = dmg;
        }

        tmpObj.GetComponent<ArrowStatV001>().swingAtk = swingDmg;
        
    }

    /// <summary>
    /// Skills 0 and 1 search along the drag from beginPosition and aim at a single pointer. Skills
    /// 2 and 3 search all targets and aim at InFrontTarget. Any other skillID draws nothing.
    /// </summary>
    public void DrawLineAimSkill(DrawAimV001 drawAim, float charge, float chargeMax, Vector3 beginPosition, Vector3 dragPosition, int skillID)
    {
        if(skillID == 0)
        {
            Debug.Log("Skill ID : 0");
            findTarget.SearchTarget(beginPosition, dragPosition);
            drawAim.DrawAimOne(true, charge, chargeMax, findTarget.pointer);
        }
        // A plain if rather than else if; skillID 0 matches no branch of this chain, so no second
        // draw happens.
        if (skillID == 1)
        {
            Debug.Log("Skill ID : 1");
            findTarget.SearchTarget(beginPosition, dragPosition);
            drawAim.DrawAimOne(true, charge, chargeMax, findTarget.pointer);
        }
        else if (skillID == 2)
        {
            Debug.Log("Skill ID : 2");
            findTarget.SearchAllTarget();
            drawAim.DrawAimAll(true, charge, chargeMax, findTarget.InFrontTarget);
        }
        else if (skillID == 3)
        {
            Debug.Log("Skill ID : 3");
            findTarget.SearchAllTarget();
            drawAim.DrawAimAll(true, charge, chargeMax, findTarget.InFrontTarget);
        }
    }
    
    //เลือกลูกศร
    public void UseSkill(GameObject origin, float charge, float chargeMax, int skillID, int lane, float dmg, float swingDmg)
    {
        UseThisArrow();
        Vector3 pos = origin.transform.position + origin.transform.rotation * offsetVector * offsetDistance;
        
        // Charge is applied once here, and each skill then multiplies it by its own level-based
        // factor.
        float dumDmg = ChargeDamage(dmg, charge, chargeMax);
        Debug.Log("dumDmg : " + dumDmg);
        if (skillID == 0)
        {
            Debug.Log("Skill ID : 0");
            GameObject tmpObj;
            // Skill level 5 or above swaps in the upgraded prefab arrow02; skills 1 and 2 use
            // arrow03 and arrow04 the same way.
            if(playerInfo.skillLevel[0] > 4)
            {
                tmpObj = Instantiate(arrow02, pos, Quaternion.identity) as GameObject;
            }
            else
            {
                tmpObj = Instantiate(useThisArrow, pos, Quaternion.identity)as GameObject;
            }
            
            ArrowViewV001 av = tmpObj.GetComponent<ArrowViewV001>();
            av.path = findTarget.GetTargetAttack(pos);

            tmpObj.GetComponent<ArrowStatV001>().speed = 70.0f;
            // With dumDmg 10 and level 3, atk = 10 × (1.7 + 0.6) = 23.
            tmpObj.GetComponent<ArrowStatV001>().atk = dumDmg * (1.7f + playerInfo.skillLevel[0] * 0.2f);
            tmpObj.GetComponent<ArrowStatV001>().swingAtk = swingDmg;
            tmpObj.GetComponent<ArrowStatV001>().lane = lane;
            tmpObj.AddComponent<SkillId0V001>();
            Debug.Log("ATK : " + tmpObj.GetComponent<ArrowStatV001>().atk + " Dmg : " + dmg);

            Instantiate(skill0Particle, origin.transform.position, Quaternion.identity);
        }
        else if (skillID == 1)
        {
            Debug.Log("Skill ID : 1");
            GameObject tmpObj;
            if (playerInfo.skillLevel[1] > 4)
            {
                tmpObj = Instantiate(arrow03, pos, Quaternion.identity) as GameObject;
            }
            else
            {
                tmpObj = Instantiate(useThisArrow, pos, Quaternion.identity)as GameObject;
            }
            ArrowViewV001 av = tmpObj.GetComponent<ArrowViewV001>();
            av.path = findTarget.GetTargetAttack(pos);
            
            tmpObj.GetComponent<ArrowStatV001>().speed = 70.0f;
            // Skill 1 deals no direct hit damage. Its effect is statusAtk, 40% of dumDmg, lasting
            // statusLongTime = 3 + 0.3 × level, for example 4.5 at level 5.
            tmpObj.GetComponent<ArrowStatV001>().atk = 0.0f;
            tmpObj.GetComponent<ArrowStatV001>().swingAtk = swingDmg;
            tmpObj.GetComponent<ArrowStatV001>().statusAtk = dumDmg * 0.4f;
            tmpObj.GetComponent<ArrowStatV001>().statusLongTime = playerInfo.skillLevel[1] * 0.3f + 3.0f;
            tmpObj.GetComponent<ArrowStatV001>().lane = lane;
            tmpObj.AddComponent<SkillId1V001>();

            Instantiate(skill1Particle, origin.transform.position, Quaternion.identity);
        }
        else if (skillID == 2)
        {
            Debug.Log("Skill ID : 2");
            // Fires one arrow per lane index 0..4, so laneLibery.spawn needs at least five
            // entries. Each arrow receives the caller's lane argument, not i.
            for (int i = 0; i < 5; i++)
            {
                // Each arrow starts at the lane point raised 0.5, then moved 2 units horizontally
                // toward that lane's spawn, and follows GetAllPath for lane i.
                pos = enemyToPoint.GetToMoveOnLane(i) + new Vector3(0, 0.5f, 0) + FindDeg(enemyToPoint.GetToMoveOnLane(i), laneLibery.spawn[i].transform.position) * Vector3.forward * 2;
                GameObject tmpObj;
                if (playerInfo.skillLevel[2] > 4)
                {
                    tmpObj = Instantiate(arrow04, pos, Quaternion.identity) as GameObject;
                }
                else
                {
                    tmpObj = Instantiate(useThisArrow, pos, Quaternion.identity) as GameObject;
                }
                ArrowViewV001 av = tmpObj.GetComponent<ArrowViewV001>();
                av.path = findTarget.GetAllPath(pos, i);

                tmpObj.GetComponent<ArrowStatV001>().speed = 50.0f;
                tmpObj.GetComponent<ArrowStatV001>().atk = dumDmg * (1.5f + playerInfo.skillLevel[2] * 0.5f);
                tmpObj.GetComponent<ArrowStatV001>().swingAtk = swingDmg;
                tmpObj.GetComponent<ArrowStatV001>().lane = lane;
            }
        }
        else if (skillID == 3)
        {
            Debug.Log("Skill ID : 3");
            GameObject tmpObj;
            if(playerInfo.skillLevel[3] > 4)
            {
                tmpObj = Instantiate(useThisArrow, pos, Quaternion.identity) as GameObject;
            }
            else
            {
                tmpObj = Instantiate(useThisArrow, pos, Quaternion.identity) as GameObject;
            }
            ArrowViewV001 av = tmpObj.GetComponent<ArrowViewV001>();
            // Two-point path from the shooter straight up toward the fixed point (0, 80, 27);
            // SkillId3V001 receives the arrowRain prefab.
            Vector3[] tmpDestination = new Vector3[2];
            tmpDestination[0] = origin.transform.position;
            tmpDestination[1] = new Vector3(0, 80, 27);
            av.path = tmpDestination;

            tmpObj.GetComponent<ArrowStatV001>().speed = 50.0f;
            // Level 5 gives 0.5 + 0.5 = 1.0, so atk equals dumDmg.
            tmpObj.GetComponent<ArrowStatV001>().atk = dumDmg * (0.5f + playerInfo.skillLevel[3] * 0.1f);
            tmpObj.GetComponent<ArrowStatV001>().swingAtk = swingDmg;
            tmpObj.GetComponent<ArrowStatV001>().lane = lane;
            tmpObj.AddComponent<SkillId3V001>();
            tmpObj.GetComponent<SkillId3V001>().arrowRain = arrowRain;
        }
    }

    /// <summary>
    /// Base cooldown minus a per-level reduction, with no lower bound; skill 2 at level 10 gives 22
    /// - 4 = 18. Unknown IDs return 0.
    /// </summary>
    public float GetCoolDownSkill(int skillID)
    {
        float coolDown = 0.0f;
        if (skillID == 0)
        {
            coolDown = 8.0f - playerInfo.skillLevel[0] * 0.1f;
            return coolDown;
        }
        else if (skillID == 1)
        {
            coolDown = 10.0f - playerInfo.skillLevel[1] * 0.1f;
            return coolDown;
        }
        else if (skillID == 2)
        {
            coolDown = 22.0f - playerInfo.skillLevel[2] * 0.4f;
            return coolDown;
        }
        else if (skillID == 3)
        {
            coolDown = 45.0f - playerInfo.skillLevel[3] * 0.5f;
            return coolDown;
        }
        return 0f;
    }

    /// <summary>
    /// Always resets to the base arrow prefab.
    /// </summary>
    public void UseThisArrow()
    {
        useThisArrow = arrow;
    }

}
