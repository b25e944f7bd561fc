/*
 * Spawns enemies into lanes wave by wave and keeps each lane's enemy list ordered by distance to
 * the player. Interlize loads the stage data (SetStage for Version1, SetStageV2 for Version2) and
 * starts the matching spawn coroutine, which places one enemy per interval and counts it toward
 * the current wave's quota. ThisUpdate, started from Start, moves to the next wave once the quota
 * is met and stops the spawn coroutine; in Version2 it also reloads that wave's prefabs, and
 * spawning resumes only when StartSpawn is called. Two more coroutines re-sort the lanes and
 * refresh the InFrontLane and haveEnemyInFrontOf flags on each enemy.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class SpawnControlV001 : MonoBehaviour
{
    /// <summary>
    /// Version1 reads SpawnLiberyV001 through monsterType and monsterRate; Version2 reads
    /// SpawnLiberyV002 through spawnDataPointer[SystemStageV001.subState].WaveData[wave].
    /// </summary>
    public enum UseVersion { Version1, Version2 }

    /// <summary>
    /// Largest gap, in world units, at which an enemy still counts as having another enemy right in
    /// front of it in its lane.
    /// </summary>
    const float distane = 4f;

    /// <summary>
    /// Start replaces this with laneLibery.spawn, and in Version2 SetSpawn swaps it for a per-wave
    /// subset before every spawn, so values set in the Inspector are not kept.
    /// </summary>
    public GameObject[] spawnPoint;
    //determind Monster(V1) portion
    public GameObject[] monster;
    //determind Monster(V1) portion
    public GameObject[] bigmonster;
    public GameObject[] boss;

    /// <summary>
    /// Version2 spawns nothing while this many or more objects tagged "Enemy" exist.
    /// </summary>
    public int limitSpawn; 

    public LaneLiberyV001 laneLibery;

    public UseVersion version;

    /// <summary>
    /// Seconds between spawns, one entry per wave, indexed by wave.
    /// </summary>
    private float[] longTime;
    //determind Monster(V1) portion
    private int maxWave;
    //determind Monster(V1) portion
    private int wave;
    //determind Monster(V1) portion
    private int[] maxMonsterInWave;

    //Go To Next Wave
    private int currentMonsterBorn;
    /// <summary>
    /// In Version1 only monster spawns add to currentMonsterBorn; once a boss is in the game the
    /// count stops rising.
    /// </summary>
    private bool finishWave;
    private bool finishAllWave;
    /// <summary>
    /// Mirrors GamePlayDirectorV001.gameResult in ThisUpdate: true once the game has any result,
    /// which pauses spawning without stopping the coroutines.
    /// </summary>
    private bool stop;

    //for sort Monster in Lane
    private GameObject player;

    //Store prefab in list
    //determind Monster(V1) portion
    private List<GameObject> monsterType;
    //determind Monster(V1) portion
    private float[] monsterRate;

    //use for boss portion
    private bool spawnBoss;
    private bool bossInGame;
    private int useBossID;
    private GameObject bossPointer;
    /// <summary>
    /// -1 means no lane is blocked; the spawn loops reroll their lane while it matches this value.
    /// </summary>
    private int bossInLane = -1;

    private SpawnLiberyV001 spawnLibery;
    private SpawnLiberyV002 spawnLiberyV2;

    /// <summary>
    /// Points at the story, endless or tutorial data set chosen in SetStageV2, so the spawn code
    /// reads every mode the same way.
    /// </summary>
    private SpawnData[] spawnDataPointer;

    public float[] SetLongTime
    {
        set
        {
            longTime = value;
        }
    }

    public int SetCurrentMonsterBorn
    {
        set
        {
            currentMonsterBorn = value;
        }
    }

    public int GetWave
    {
        get
        {
            return wave;
        }
    }

    public int GetMaxWave
    {
        get
        {
            return maxWave;
        }
    }

    public bool GetFinishAllWave
    {
        get
        {
            return finishAllWave;
        }
    }

    /// <summary>
    /// Version1 reports a boss still waiting to appear on the last wave. Version2 reports whether
    /// the current wave has a boss configured (a monsterID other than 0), which holds only while
    /// wave is below maxWave.
    /// </summary>
    public bool GetSpawnBoss
    {
        get
        {
            if (version == UseVersion.Version1)
                return spawnBoss && wave == maxWave - 1;
            return (spawnDataPointer[SystemStageV001.subState].WaveData[wave].boss.monsterID != 0);
        }
    }

    //Initialize Portion
    void Start()
    {
        // The number of lanes comes from the spawn points, and the lane lists in laneLibery.lane
        // are indexed the same way.
        SystemStageV001.maxLane = laneLibery.spawn.Length;
        spawnPoint = laneLibery.spawn;
        // The coroutines are started by name because StopCoroutine with a string can only stop
        // coroutines that were started with a string.
        StartCoroutine("ThisUpdate");
        //Check In frontLane
        StartCoroutine("CheckInFrontLane");
        //Check enemy in frontofyou
        StartCoroutine("EnemyInFrontLaneUpdate");
    }

    /// <summary>
    /// Runs once per SystemSetingV001.clock seconds and is the only place where wave advances.
    /// </summary>
    IEnumerator ThisUpdate()
    {
        while (true)
        {
            if (bossPointer != null)
            {
                // Tracks the boss's current lane so that new spawns avoid it, replacing the value
                // the spawn loop set when the boss was created.
                bossInLane = bossPointer.GetComponent<EnemyStatV001>().inLane;
            }
            // maxMonsterInWave must already be filled by SetStage or SetStageV2 (through
            // Interlize) when this runs. Example: a quota of 10 and currentMonsterBorn at 10 moves
            // play to the next wave.
            if (wave < maxMonsterInWave.Length && currentMonsterBorn >= maxMonsterInWave[wave])
            {
                if (version == UseVersion.Version2)
                {
                    // Version2 allows one boss decision per wave, so the boss state is cleared
                    // before the next wave begins.
                    spawnBoss = false;
                    bossInGame = false;
                    bossPointer = null;
                    bossInLane = -1;
                }
                wave++;

                //Update Monster in Spawn now
                if (version == UseVersion.Version2)
                    SetValueMonster(wave);

                //Reset currentMonster
                currentMonsterBorn = 0;

                if (version == UseVersion.Version1)
                {
                    // Spawning stays stopped until StartSpawn runs again, which resets
                    // currentMonsterBorn and restarts the right coroutine.
                    StopCoroutine("Spawn");
                }
                else if (version == UseVersion.Version2)
                {
                    StopCoroutine("SpawnV2");
                }
            }
            if (GamePlayDirectorV001.gameResult == GameResult.None)
            {
                stop = false;
            }
            else
            {
                stop = true;
            }

            // wave can reach maxWave, and the flag is set only once; after that, code that indexes
            // per-wave arrays by wave would be reading past their ends.
            if (wave >= maxWave && !finishAllWave)
            {
                Debug.Log("Finish");
                finishAllWave = true;
            }

            yield return new WaitForSeconds(SystemSetingV001.clock);
        }
    }

    // for version 1
    private IEnumerator Spawn()
    {
        while (true)
        {
            if (!stop)
            {
                // Random.Range with ints excludes the upper bound, so this picks lanes 0 to 4.
                int ran = UnityEngine.Random.Range(0, 5);
                //Check if boss not my lane, Got To Next One
                while (ran == bossInLane)
                {
                    ran = UnityEngine.Random.Range(0, 5);
                }
                int select = 0;
                // Candidates are tried from the last index down, each with its own 0–99 roll, and
                // the first roll under its rate wins; if none does, index 0 is used. Example:
                // rates [100, 30] pick index 1 30% of the time and otherwise index 0.
                for (int a = monsterRate.Length - 1; a > -1; a--)
                {
                    int ranRate = UnityEngine.Random.Range(0, 100);
                    if (ranRate < monsterRate[a])
                    {
                        select = a;
                        break;
                    }
                }
                //spawn Monster now.
                GameObject create;
                // Replaces a normal spawn exactly once, on the final wave, and only when SetStage
                // found a bossID.
                if (spawnBoss && wave == maxWave - 1)
                {
                    spawnBoss = false;
                    create = Instantiate(boss[useBossID], spawnPoint[ran].transform.position, spawnPoint[ran].transform.rotation) as GameObject;
                    bossInGame = true;
                    bossInLane = ran;
                    bossPointer = create;
                }
                else
                {
                    create = Instantiate(monsterType[select], spawnPoint[ran].transform.position, spawnPoint[ran].transform.rotation) as GameObject;
                }
                // Faces the new enemy toward the object tagged "Player" at the moment it is
                // created.
                create.transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
                create.GetComponent<EnemyStatV001>().inLane = ran;
                // The enemy is registered under the same lane index it was given, then the lane is
                // re-sorted so that index 0 stays the closest enemy.
                laneLibery.lane[ran].Add(create);
                SortEnemyInLane(ran);
                CheckInFrontLaneNow();

                if (!bossInGame)
                {
                    currentMonsterBorn++;
                }
            }

            // Waits using the current wave's interval, so a wave change picks up the new timing
            // after the next wake-up.
            yield return new WaitForSeconds(longTime[wave]);
        }
    }

    // for version 2
    private IEnumerator SpawnV2()
    {
        while (true)
        {
            // Counts the enemies in the scene by tag on each pass, and skips this pass while the
            // cap is reached.
            if (!stop && GameObject.FindGameObjectsWithTag("Enemy").Length < limitSpawn)
            {
                //Set spawn
                SetSpawn();
                //Check Big Monster

                int bigmonsterBorn = CheckBigMonster();


                // ran indexes the subset chosen by SetSpawn; GetInlane turns it into a real lane
                // number.
                int ran = UnityEngine.Random.Range(0, spawnPoint.Length);
                //Check if boss not my lane, Got To Next One
                while (GetInlane(ran) == bossInLane)
                {
                    ran = UnityEngine.Random.Range(0, spawnPoint.Length);
                }
                int select = 0;
                for (int a = spawnDataPointer[SystemStageV001.subState].WaveData[wave].monster.Length - 1; a > -1; a--)
                {
                    int ranRate = UnityEngine.Random.Range(0, 100);
                    if (ranRate < spawnDataPointer[SystemStageV001.subState].WaveData[wave].monster[a].rate)
                    {
                        select = a;
                        break;
                    }
                }
                //create Boss

                int ranRateBoss = UnityEngine.Random.Range(0, 100);
                if (ranRateBoss >= spawnDataPointer[SystemStageV001.subState].WaveData[wave].boss.rate || spawnBoss)
                {
                    spawnBoss = true;
                }

                GameObject create;
                // A boss monsterID of 0 means the wave has no boss.
                if (!spawnBoss && spawnDataPointer[SystemStageV001.subState].WaveData[wave].boss.monsterID != 0)
                {
                    spawnBoss = true;
                    // Version2 spawns are raised 0.1 units above the spawn point.
                    create = Instantiate(boss[spawnDataPointer[SystemStageV001.subState].WaveData[wave].boss.monsterID],
                    spawnPoint[ran].transform.position + new Vector3(0, 0.1f, 0), spawnPoint[ran].transform.rotation) as GameObject;
                    bossInGame = true;
                    bossInLane = ran;
                    bossPointer = create;
                }
                else if (bigmonsterBorn != -1)
                {
                    create = Instantiate(bigmonster[spawnDataPointer[SystemStageV001.subState].WaveData[wave].bigmonster[bigmonsterBorn].monsterID],
                    spawnPoint[ran].transform.position + new Vector3(0, 0.1f, 0), spawnPoint[ran].transform.rotation) as GameObject;
                }
                else
                {
                    Debug.Log("SystemStageV001.subState : " + SystemStageV001.subState + " WaveData : " + wave
                    + " monster : " + select);
                    create = Instantiate(monster[spawnDataPointer[SystemStageV001.subState].WaveData[wave].monster[select].monsterID], 
                    spawnPoint[ran].transform.position + new Vector3(0, 0.1f, 0), spawnPoint[ran].transform.rotation) as GameObject;
                }

                // Version2 faces each enemy toward the fixed point (0, 0, 0.38) rather than
                // looking up the player.
                create.transform.LookAt(new Vector3(0, 0, 0.38f));
                create.GetComponent<EnemyStatV001>().inLane = GetInlane(ran);
                laneLibery.lane[GetInlane(ran)].Add(create);
                SortEnemyInLane(GetInlane(ran));
                CheckInFrontLaneNow();

                if (!bossInGame)
                {
                    currentMonsterBorn++;
                }
            }

            yield return new WaitForSeconds(longTime[wave]);
        }
    }

    /// <summary>
    /// A periodic full re-sort, every 2 seconds, because enemies move after they are inserted and
    /// the order by distance drifts.
    /// </summary>
    private IEnumerator CheckInFrontLane()
    {
        while (true)
        {
            for (int i = 0; i < laneLibery.lane.Length; i++)
            {
                SortEnemyInLane(i);
            }
            CheckInFrontLaneNow();
            yield return new WaitForSeconds(2f);
        }
    }

    /// <summary>
    /// Refreshes the spacing flags four times a second and depends on the lane order kept by the
    /// sorts.
    /// </summary>
    private IEnumerator EnemyInFrontLaneUpdate()
    {
        while (true)
        {
            CheckEnemyInFrontLane();
            yield return new WaitForSeconds(0.25f);
        }
    }

    /// <summary>
    /// Used so that a configured big monster replaces the Nth regular spawn of the wave, where N is
    /// the entry's index and counting starts at 0.
    /// </summary>
    private int CheckBigMonster()
    {
        for (int a = 0; a < spawnDataPointer[SystemStageV001.subState].WaveData[wave].bigmonster.Length; a++)
        {
            if (currentMonsterBorn == spawnDataPointer[SystemStageV001.subState].WaveData[wave].bigmonster[a].index)
            {
                return a;
            }
        }
        return -1;
    }

    /// <summary>
    /// Maps canSpawnManyPoint to spawn points: 1 → spawn[2]; 2 → spawn[1] and spawn[3]; 3 →
    /// spawn[1..3]; 4 → spawn[1..4]; 5 or any other value → all of them. Cases 1–4 need
    /// laneLibery.spawn to have at least five entries.
    /// </summary>
    private void SetSpawn()
    {
        int spawn = spawnDataPointer[SystemStageV001.subState].WaveData[wave].canSpawnManyPoint;

        if (spawn == 1)
        {
            spawnPoint = new GameObject[1] { laneLibery.spawn[2] };
        }
        else if (spawn == 2)
        {
            spawnPoint = new GameObject[2] { laneLibery.spawn[1], laneLibery.spawn[3] };
        }
        else if (spawn == 3)
        {
            spawnPoint = new GameObject[3] { laneLibery.spawn[1], laneLibery.spawn[2], laneLibery.spawn[3] };
        }
        else if (spawn == 4)
        {
            spawnPoint = new GameObject[4] { laneLibery.spawn[1], laneLibery.spawn[2], laneLibery.spawn[3], laneLibery.spawn[4] };
        }
        else if (spawn == 5)
        {
            spawnPoint = laneLibery.spawn;
        }
        else
        {
            spawnPoint = laneLibery.spawn;
        }
    }

    /// <summary>
    /// Must stay in step with SetSpawn: it turns an index into that subset back into the lane
    /// index. Example: canSpawnManyPoint 2 with _ran 1 gives lane 3.
    /// </summary>
    private int GetInlane(int _ran)
    {
        int inLane = 2;
        int spawn = spawnDataPointer[SystemStageV001.subState].WaveData[wave].canSpawnManyPoint;

        if (spawn == 1)
        {
            inLane = 2;
        }
        else if (spawn == 2)
        {
            if (_ran == 0)
            {
                inLane = 1;
            }
            else
            {
                inLane = 3;
            }
        }
        else if (spawn == 3)
        {
            if (_ran == 0)
            {
                inLane = 1;
            }
            else if (_ran == 1)
            {
                inLane = 2;
            }
            else
            {
                inLane = 3;
            }
        }
        else if (spawn == 4)
        {
            if (_ran == 0)
            {
                inLane = 1;
            }
            else if (_ran == 1)
            {
                inLane = 2;
            }
            else if (_ran == 2)
            {
                inLane = 3;
            }
            else
            {
                inLane = 4;
            }
        }
        else if (spawn == 5)
        {
            inLane = _ran;
        }
        else
        {
            inLane = _ran;
        }

        return inLane;
    }

    /// <summary>
    /// Resumes spawning for the current wave after ThisUpdate has stopped it, starting the count
    /// again from 0.
    /// </summary>
    public void StartSpawn()
    {
        currentMonsterBorn = 0;

        if (version == UseVersion.Version1)
        {
            StartCoroutine("Spawn");
        }
        else if (version == UseVersion.Version2)
        {
            StartCoroutine("SpawnV2");
        }
    }

    //set longTime Value & maxWave & MaxMonsterInWave
    public void SetStage(int subStage)
    {
        // Copies the per-wave intervals and quotas from the chosen spawnStruct; the number of
        // waves becomes maxWave.
        int chooseSpawnStruct = subStage;
        maxWave = spawnLibery.spawnStruct[chooseSpawnStruct].WaveStorage.Length;
        longTime = new float[spawnLibery.spawnStruct[chooseSpawnStruct].WaveStorage.Length];
        maxMonsterInWave = new int[spawnLibery.spawnStruct[chooseSpawnStruct].WaveStorage.Length];
        for (int a = 0; a < spawnLibery.spawnStruct[chooseSpawnStruct].WaveStorage.Length; a++)
        {
            longTime[a] = spawnLibery.spawnStruct[chooseSpawnStruct].WaveStorage[a].longTimeInWave;
            maxMonsterInWave[a] = spawnLibery.spawnStruct[chooseSpawnStruct].WaveStorage[a].monsterInWave;
        }

        //this about monster
        //Portion For wave 1
        monsterRate = new float[spawnLibery.spawnStruct[chooseSpawnStruct].monster.Length];
        // Adds monster[b] when b equals the configured monsterID, so monsterType[a] lines up with
        // monsterRate[a] only if every ID is a valid index into monster. monsterType is appended
        // to, not cleared.
        for (int a = 0; a < spawnLibery.spawnStruct[chooseSpawnStruct].monster.Length; a++)
        {
            for (int b = 0; b < monster.Length; b++)
            {
                if (b == spawnLibery.spawnStruct[chooseSpawnStruct].monster[a].monsterID)
                {
                    monsterType.Add(monster[b]);
                    monsterRate[a] = spawnLibery.spawnStruct[chooseSpawnStruct].monster[a].rate;
                }
            }
        }
        for (int a = 0; a < monsterType.Count; a++)
        {
            Debug.Log(monsterType[a].name);
        }

        //Portion new for boss
        if (spawnLibery.spawnStruct[chooseSpawnStruct].bossID != -1)
        {
            // A bossID of -1 means the stage has no boss.
            useBossID = spawnLibery.spawnStruct[chooseSpawnStruct].bossID;
            spawnBoss = true;
        }
        else
        {
            spawnBoss = false;
        }
    }

    public void SetStageV2(int subStage)
    {
        int chooseSpawnStruct = subStage;

        // Interlize passes SystemStageV001.subState here, so the arrays sized below match the
        // entry later read through spawnDataPointer[subState].
        if (SystemStageV001.gameMode == GameMode.StoryMode)
        {
            maxWave = spawnLiberyV2.spawnData[chooseSpawnStruct].WaveData.Length;
            longTime = new float[spawnLiberyV2.spawnData[chooseSpawnStruct].WaveData.Length];
            maxMonsterInWave = new int[spawnLiberyV2.spawnData[chooseSpawnStruct].WaveData.Length];
            for (int a = 0; a < spawnLiberyV2.spawnData[chooseSpawnStruct].WaveData.Length; a++)
            {
                longTime[a] = spawnLiberyV2.spawnData[chooseSpawnStruct].WaveData[a].longTimeInWave;
                maxMonsterInWave[a] = spawnLiberyV2.spawnData[chooseSpawnStruct].WaveData[a].monsterInWave;
            }
            spawnDataPointer = spawnLiberyV2.spawnData;
        }
        else if (SystemStageV001.gameMode == GameMode.Endless)
        {
            maxWave = spawnLiberyV2.endlessData[chooseSpawnStruct].WaveData.Length;
            longTime = new float[spawnLiberyV2.endlessData[chooseSpawnStruct].WaveData.Length];
            maxMonsterInWave = new int[spawnLiberyV2.endlessData[chooseSpawnStruct].WaveData.Length];
            for (int a = 0; a < spawnLiberyV2.endlessData[chooseSpawnStruct].WaveData.Length; a++)
            {
                longTime[a] = spawnLiberyV2.endlessData[chooseSpawnStruct].WaveData[a].longTimeInWave;
                maxMonsterInWave[a] = spawnLiberyV2.endlessData[chooseSpawnStruct].WaveData[a].monsterInWave;
            }
            spawnDataPointer = spawnLiberyV2.endlessData;
        }
        else if (SystemStageV001.gameMode == GameMode.Tutorial)
        {
            // The tutorial always uses entry 0, and subState is forced to 0 so that
            // spawnDataPointer lookups agree with it.
            SystemStageV001.subState = 0;
            maxWave = spawnLiberyV2.tutorialData[0].WaveData.Length;
            longTime = new float[spawnLiberyV2.tutorialData[0].WaveData.Length];
            maxMonsterInWave = new int[spawnLiberyV2.tutorialData[0].WaveData.Length];
            for (int a = 0; a < spawnLiberyV2.tutorialData[0].WaveData.Length; a++)
            {
                longTime[a] = spawnLiberyV2.tutorialData[0].WaveData[a].longTimeInWave;
                maxMonsterInWave[a] = spawnLiberyV2.tutorialData[0].WaveData[a].monsterInWave;
            }
            spawnDataPointer = spawnLiberyV2.tutorialData;
        }

        // Loads the prefabs for the wave this stage starts on.
        SetValueMonster(wave);
    }

    //Set Monster, BigMonster, Boss in one waveData special enemy
    private void SetValueMonster(int _wave)
    {
        // New arrays replace the public ones, so every monsterID must be below 12 (monsters) or 11
        // (big monsters and bosses), and any prefab from an earlier wave is dropped.
        monster = new GameObject[12];
        bigmonster = new GameObject[11];
        boss = new GameObject[11];

        // The loads below read the entry for the field wave; _wave is only checked against
        // maxWave, so past the last wave the arrays stay empty.
        if(_wave < maxWave)
        {
            for(int a = 0; a < spawnDataPointer[SystemStageV001.subState].WaveData[wave].monster.Length; a++)
            {
                // Prefabs are loaded from Resources by a three-digit ID. Example: monsterID 7
                // loads "SetMonster/Monster007".
                monster[spawnDataPointer[SystemStageV001.subState].WaveData[wave].monster[a].monsterID] = Resources.Load("SetMonster/Monster" + spawnDataPointer[SystemStageV001.subState].WaveData[wave].monster[a].monsterID.ToString("000")) as GameObject;
            }
            for (int a = 0; a < spawnDataPointer[SystemStageV001.subState].WaveData[wave].bigmonster.Length; a++)
            {
                bigmonster[spawnDataPointer[SystemStageV001.subState].WaveData[wave].bigmonster[a].monsterID] = Resources.Load("SetBigMonster/BigMonster" + spawnDataPointer[SystemStageV001.subState].WaveData[wave].bigmonster[a].monsterID.ToString("000")) as GameObject;
            }
            boss[spawnDataPointer[SystemStageV001.subState].WaveData[wave].boss.monsterID] = Resources.Load("SetBoss/Boss" + spawnDataPointer[SystemStageV001.subState].WaveData[wave].boss.monsterID.ToString("000")) as GameObject;
        }

        // Frees assets that are no longer referenced, such as the prefabs in the arrays that were
        // just replaced.
        Resources.UnloadUnusedAssets();
    }

    //use for between many monster and moster only single.
    //Portion For Check in frontLane
    public void CheckInFrontLaneNow()
    {
        // Assumes each lane is sorted nearest-first, so only index 0 of a non-empty lane is marked
        // as the front enemy and every other enemy is cleared.
        for (int a = 0; a < laneLibery.lane.Length; a++)
        {
            if (laneLibery.lane[a].Count > 0)
            {
                laneLibery.lane[a][0].GetComponent<EnemyControllerV001>().InFrontLane = true;
                for (int b = 1; b < laneLibery.lane[a].Count; b++)
                {
                    laneLibery.lane[a][b].GetComponent<EnemyControllerV001>().InFrontLane = false;
                }
            }
        }
    }
    public void SortEnemyInLane(int lane)
    {
        // Orders the lane by ascending distance to the player object found in Interlize, so player
        // must be set before any sort runs.
        laneLibery.lane[lane].Sort((GameObject x, GameObject y) => Vector3.Distance(x.transform.position, player.transform.position).CompareTo(Vector3.Distance(y.transform.position, player.transform.position)));
    }

    public void CheckEnemyInFrontLane()
    {
        for (int a = 0; a < laneLibery.lane.Length; a++)
        {
            for (int b = 0; b < laneLibery.lane[a].Count; b++)
            {
                if (b == 0)
                {
                    laneLibery.lane[a][b].GetComponent<EnemyControllerV001>().haveEnemyInFrontOf = false;
                }
                else
                {
                    // Compares each enemy with the one ahead of it in sorted order. Example:
                    // enemies 3 units apart get true, and 5 units apart get false.
                    if (Vector3.Distance(laneLibery.lane[a][b - 1].transform.position, laneLibery.lane[a][b].transform.position) <= distane)
                    {
                        laneLibery.lane[a][b].GetComponent<EnemyControllerV001>().haveEnemyInFrontOf = true;
                    }
                    else
                    {
                        laneLibery.lane[a][b].GetComponent<EnemyControllerV001>().haveEnemyInFrontOf = false;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Enemies must be taken out of their lane list here, since the sort and flag loops read every
    /// entry that is still listed.
    /// </summary>
    public void RemoveFromList(GameObject thisObject, int lane)
    {
        laneLibery.lane[lane].Remove(thisObject);
    }

    //Execute Portion (Setup)
    public void Interlize()
    {
        // Must run before any lane sort, and the libraries must sit on this same GameObject,
        // because the stage setup below reads them.
        player = GameObject.FindGameObjectWithTag("Player");

        monsterType = new List<GameObject>();
        spawnLibery = this.gameObject.GetComponent<SpawnLiberyV001>();
        spawnLiberyV2 = this.gameObject.GetComponent<SpawnLiberyV002>();

        if (version == UseVersion.Version1)
        {
            SetStage(SystemStageV001.subState);
        }
        else if (version == UseVersion.Version2)
        {
            SetStageV2(SystemStageV001.subState);
        }

        if (version == UseVersion.Version1)
        {
            // Unlike StartSpawn, this does not reset currentMonsterBorn, so the first wave counts
            // from its current value.
            StartCoroutine("Spawn");
        }
        else if (version == UseVersion.Version2)
        {
            StartCoroutine("SpawnV2");
        }
    }
}
