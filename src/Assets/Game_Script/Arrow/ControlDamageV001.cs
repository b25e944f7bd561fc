/*
 * Resolves hits. An arrow on an Enemy rolls its attack within ±swingAtk percent, reduces it by
 * defence and may double it by the archer's crit rate; an arrow that carries SkillId1V001 also
 * sets the enemy's status. An enemy on the Player deals defence-reduced atk and adds its effect
 * unless that kind is already listed. Status ticks subtract raw damage.
 */
using UnityEngine;

public class ControlDamageV001 : MonoBehaviour {
	ArcherControllerV001 archerControl;
	ArcherStatV001 archerStat;

	void Start () {
		archerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<ArcherControllerV001>();
		archerStat = archerControl.GetComponent<ArcherStatV001>();
	}

	float Defence (float atk, float def) {
		// Scales by 100/(100+def): 50 atk against 25 def deals 40.
		return atk * 100 / (100 + def);
	}

	public void TakeDamage (GameObject attacker, GameObject target) {
		if (target.tag == "Enemy") {
			ArrowStatV001 arrowStat = attacker.GetComponent<ArrowStatV001>();
			EnemyStatV001 enemyStat = target.GetComponent<EnemyStatV001>();
			int swing = (int)arrowStat.swingAtk;
			// The integer Range excludes its top, hence swing+1: atk 100 with swing 10 gives 90 to
			// 110 before defence.
			float dmg = Defence(arrowStat.atk * (100 + Random.Range(-swing, swing + 1)) / 100, enemyStat.def);
			// Rolls 0 to 99, so a CriRate of 25 doubles about one hit in four.
			if (Random.Range(0, 100) < archerStat.CriRate) {
				dmg *= 2;
			}
			enemyStat.hp -= dmg;

			SkillId1V001 statusShot = attacker.GetComponent<SkillId1V001>();
			if (statusShot != null) {
				StatusAlimentsData status = new StatusAlimentsData();
				status.statusAliment = statusShot.statusAliment;
				status.statusDmg = arrowStat.statusAtk;
				status.statusLongTime = arrowStat.statusLongTime;
				target.GetComponent<EnemyControllerV001>().statusAliment = status;
			}
		}
		else if (target.tag == "Player") {
			EnemyStatV001 enemyStat = attacker.GetComponent<EnemyStatV001>();
			archerStat.HP -= Defence(enemyStat.atk, archerStat.DEF);
			StatusAliments aliment = enemyStat.statusAliment.statusAliment;
			if (aliment != StatusAliments.None && !archerControl.listStatusAliment.Exists(s => s.statusAliment == aliment)) {
				archerControl.listStatusAliment.Add(enemyStat.statusAliment);
			}
		}
	}

	public void TakeStatusDamage (GameObject target, float dmg) {
		if (target.tag == "Player") {
			target.GetComponent<ArcherStatV001>().HP -= dmg;
		}
		else {
			target.GetComponent<EnemyStatV001>().hp -= dmg;
		}
	}
}
