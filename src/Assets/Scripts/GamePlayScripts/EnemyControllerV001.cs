/*
 * Runs one enemy each frame. A dead enemy pays out and is removed. Otherwise its status effect
 * ticks, and it walks to the end of its lane; once there, if it is front of its lane, it attacks
 * the player every delayAttack seconds. Walking and attacking stop once the game has a result or
 * while the enemy is frozen. Damage goes through the director's ControlDamageV001.
 */
using UnityEngine;

public class EnemyControllerV001 : MonoBehaviour {
	/// <summary>
	/// Status damage lands once per this many seconds.
	/// </summary>
	const float statusDmgLongTime = 1.0f;

	[HideInInspector]
	public bool InFrontLane;
	[HideInInspector]
	public bool haveEnemyInFrontOf;
	[HideInInspector]
	public StatusAlimentsData statusAliment;

	EnemyToPointV001 enemyToPoint = new EnemyToPointV001();
	EnemyStatV001 enemyStat;
	GamePlayDirectorV001 director;
	ControlDamageV001 controlDamage;
	GameObject player;
	float attackTimer;

	void Start () {
		enemyStat = GetComponent<EnemyStatV001>();
		director = GameObject.FindGameObjectWithTag("Director").GetComponent<GamePlayDirectorV001>();
		controlDamage = director.GetComponent<ControlDamageV001>();
		player = GameObject.FindGameObjectWithTag("Player");
	}

	void Update () {
		// Death is checked first, so a killed enemy neither moves nor attacks that frame.
		if (enemyStat.hp <= 0) {
			Death();
			return;
		}

		StatusAlimentUpdate();
		// Status timers keep running on a result or freeze; only walking and attacking stop.
		if (GamePlayDirectorV001.gameResult != GameResult.None || statusAliment.statusAliment == StatusAliments.Freeze) {
			return;
		}

		Vector3 endOfLane = enemyToPoint.GetToMoveOnLane(enemyStat.inLane);
		if (transform.position != endOfLane) {
			// A blocked enemy waits in place; the flag is set from outside this class.
			if (!haveEnemyInFrontOf) {
				transform.position = Vector3.MoveTowards(transform.position, endOfLane, enemyStat.speed * Time.deltaTime);
			}
		}
		else if (InFrontLane) {
			attackTimer += Time.deltaTime;
			if (attackTimer > enemyStat.delayAttack) {
				controlDamage.TakeDamage(gameObject, player);
				attackTimer = 0;
			}
		}
	}

	void StatusAlimentUpdate () {
		if (statusAliment.statusAliment != StatusAliments.None) {
			statusAliment.statusTimer += Time.deltaTime;
			statusAliment.statusDmgTimer += Time.deltaTime;
			// The tick timer resets to zero, so an effect lasting 3 s deals about three ticks
			// before it clears.
			if (statusAliment.statusDmgTimer > statusDmgLongTime) {
				controlDamage.TakeStatusDamage(gameObject, statusAliment.statusDmg);
				statusAliment.statusDmgTimer = 0;
			}
			if (statusAliment.statusTimer > statusAliment.statusLongTime) {
				statusAliment.statusAliment = StatusAliments.None;
			}
		}
	}

	void Death () {
		GameStatV001 gameStat = director.GetComponent<GameStatV001>();
		// Rates are percents: gold 10 with goldrate 50 gives floor(10 × 150 / 100) = 15.
		gameStat.obtainedGold += Mathf.FloorToInt(enemyStat.gold * (100 + director.playerInfo.goldrate) / 100);
		gameStat.obtainedExp += Mathf.FloorToInt(enemyStat.exp * (100 + director.playerInfo.exprate) / 100);
		ItemStatV001 item = GetComponent<ItemStatV001>();
		if (item != null) {
			gameStat.obtainedGold += item.gold;
			gameStat.obtainedOrb += item.orb;
			for (int i = 0; i < item.cardType.Length; i++) {
				if (item.cardType[i]) {
					// Slot i becomes id i+1 padded to four digits: slot 2 gives "0003", the form
					// ShowGetItemV001 parses.
					gameStat.obtainedCard.Add((i + 1).ToString("D4"));
				}
			}
		}
		director.spawnControl.RemoveFromList(gameObject, enemyStat.inLane);
		director.spawnControl.CheckInFrontLaneNow();
		Destroy(gameObject);
		if (enemyStat.boss) {
			director.EndGame();
		}
	}
}
