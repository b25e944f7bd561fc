/*
 * Runs an endless ground that scrolls past the camera for the current stage. Start loads
 * background and ground prefabs from Resources folders for the stage, spreads the backgrounds
 * along z and spawns two ground pieces. While nextmap is set (through SetNextMap or by toggling
 * with N), each frame moves both pieces. In curved mode they rotate about x; in planeMap mode they
 * slide toward -z. A piece that passes its limit is destroyed and replaced by a random prefab
 * placed behind the other one, so the two keep leapfrogging. Backgrounds grow slowly up to
 * maxScale, and each piece's EnviromentParentV001 gets LookAt on every moving frame.
 */
using UnityEngine;

public class GenMapV001 : MonoBehaviour {

    /// <summary>
    /// Height of the pivot that curved ground pieces rotate around.
    /// </summary>
    private const float offsetMap = -99.97f;
    private const float speed = 8f;
    /// <summary>
    /// Added to the background scale once per moving frame and not multiplied by deltaTime, so
    /// growing by 1 unit takes 2500 frames whatever the frame rate.
    /// </summary>
    private const float speedScaleMap = 0.0004f;
    private const float maxScale = 3f;
    public float farDistance;
    public float offsetBetweetMap;

    public bool planeMap = false;

    private Transform map1, map2;
    private EnviromentParentV001 map1Parent, map2Parent;
    private bool nextmap = false;
    private int mainStage;
    private float rate;

    private Transform[] mapBG;
    #region [Ground]
    private float offsetRot;
    private GameObject[] cacheMapGround;
    #endregion

    public bool SetNextMap {
        set { nextmap = value; }
    }

    void Start () {
        // Integer division gives the folder index; for example, subState 23 becomes mainStage 2
        // and loads the "Stage3" folders.
        mainStage = SystemStageV001.subState / 10;
        // Angular gap in degrees between the two curved pieces, also used when a replacement is
        // placed.
        offsetRot = 25.2f;

        // BG setup
        SetupMapBG();

        // Ground setup
        SetupMapGround();

        if(planeMap)
        {
            map1.position = new Vector3(0, 0, 15f);
            map2.position = new Vector3(0, 0, 55f);

            map1.rotation = Quaternion.Euler(0, 0, 0);
            map2.rotation = Quaternion.Euler(0, 0, 0);
        }
    }
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.N))
        {
            if(!nextmap)
            {
                nextmap = true;
            }else
            {
                nextmap = false;
            }
        }

        if(nextmap)
        {
            ToNextMap();
        }
	}

    private void ToNextMap()
    {
        if(!planeMap)
        {
            MapUpdate();
        }else
        {
            PlaneMapUpdate();
        }

        MapBGUpdate();

        EnviromentLookAt();
    }

    private void MapUpdate()
    {
        // Tilts each piece back by 8 degrees per second. Going below 0 wraps eulerAngles.x to just
        // under 360.
        map1.rotation = Quaternion.Euler(map1.rotation.eulerAngles.x - speed * Time.deltaTime, 0, 0);
        map2.rotation = Quaternion.Euler(map2.rotation.eulerAngles.x - speed * Time.deltaTime, 0, 0);

        // The (50, 334.8) window skips pieces still ahead, near 0 to 25.2 degrees. For example,
        // map1 starts at 0 and map2 at 25.2. When map1 falls below 334.8, map2 is near 0, so the
        // new map1 is placed about 25.2 degrees ahead of it.
        if (map1.rotation.eulerAngles.x > 50)
        {
            if (map1.rotation.eulerAngles.x < 334.8)
            {
                Destroy(map1.gameObject);
                var cacheMapGround1 = Instantiate(cacheMapGround[RandomMap()], new Vector3(0, offsetMap, 0), Quaternion.identity) as GameObject;
                map1 = cacheMapGround1.transform;
                map1.rotation = Quaternion.Euler(map2.rotation.eulerAngles.x + offsetRot, 0, 0);

                if (map1.GetComponent<EnviromentParentV001>() != null)
                {
                    map1Parent = map1.GetComponent<EnviromentParentV001>();
                    map1Parent.initialization();
                }
            }
        }

        if (map2.rotation.eulerAngles.x > 50)
        {
            if (map2.rotation.eulerAngles.x < 334.8)
            {
                Destroy(map2.gameObject);
                var cacheMapGround2 = Instantiate(cacheMapGround[RandomMap()], new Vector3(0, offsetMap, 0), Quaternion.identity) as GameObject;
                map2 = cacheMapGround2.transform;
                map2.rotation = Quaternion.Euler(map1.rotation.eulerAngles.x + offsetRot, 0, 0);

                if (map2.GetComponent<EnviromentParentV001>() != null)
                {
                    map2Parent = map2.GetComponent<EnviromentParentV001>();
                    map2Parent.initialization();
                }
            }
        }
    }

    private void PlaneMapUpdate()
    {
        map1.position = new Vector3(0, 0, map1.position.z - speed * Time.deltaTime);
        map2.position = new Vector3(0, 0, map2.position.z - speed * Time.deltaTime);

        // Starting at z 15 and 55, map1 passes -20 after 35 units (about 4.4 seconds at speed 8);
        // map2 is then near 20, so the new map1 appears near 60.
        if (map1.position.z < -20)
        {
            Destroy(map1.gameObject);
            var cacheMapGround1 = Instantiate(cacheMapGround[RandomMap()], new Vector3(0, 0, map2.position.z + 40f), Quaternion.identity) as GameObject;
            map1 = cacheMapGround1.transform;

            if (map1.GetComponent<EnviromentParentV001>() != null)
            {
                map1Parent = map1.GetComponent<EnviromentParentV001>();
                map1Parent.initialization();
            }
        }

        if (map2.position.z < -20)
        {
            Destroy(map2.gameObject);
            var cacheMapGround2 = Instantiate(cacheMapGround[RandomMap()], new Vector3(0, 0, map1.position.z + 40f), Quaternion.identity) as GameObject;
            map2 = cacheMapGround2.transform;

            if (map2.GetComponent<EnviromentParentV001>() != null)
            {
                map2Parent = map2.GetComponent<EnviromentParentV001>();
                map2Parent.initialization();
            }
        }
    }

    private void MapBGUpdate()
    {
        for (int i = 0; i < mapBG.Length; i++)
        {
            // Only the x scale is compared, and each axis grows by the same step until x reaches
            // 3.
            if (mapBG[i].localScale.x < maxScale)
            {
                mapBG[i].localScale = new Vector3(mapBG[i].localScale.x + speedScaleMap, mapBG[i].localScale.y + speedScaleMap, mapBG[i].localScale.z + speedScaleMap);
            }
        }
    }

    private void EnviromentLookAt()
    {
        if(map1Parent != null)
        {
            map1Parent.LookAt();
        }

        if (map2Parent != null)
        {
            map2Parent.LookAt();
        }
    }

    private void EnviromentLookAtAway()
    {
        if (map1Parent != null)
        {
            map1Parent.LookAtAway();
        }

        if (map2Parent != null)
        {
            map2Parent.LookAtAway();
        }
    }

    private void SetupMapBG()
    {
        // Every asset in the stage's background folder is spawned, the i-th at z = farDistance +
        // offsetBetweetMap·i.
        var cacheBG = Resources.LoadAll("NewBG/Stage" + (mainStage + 1));

        mapBG = new Transform[cacheBG.Length];
        for (int i = 0; i < cacheBG.Length; i++)
        {
            var mapBG1 = Instantiate(cacheBG[i], new Vector3(0, 0, farDistance + offsetBetweetMap * i), Quaternion.identity) as GameObject;
            mapBG[i] = mapBG1.transform;
        }

        Resources.UnloadUnusedAssets();
    }

    #region [Ground Function]
    private void SetupMapGround()
    {
        var loadMapGround = Resources.LoadAll("NewGround/Stage" + (mainStage + 1));
        cacheMapGround = new GameObject[loadMapGround.Length];
        for (int i = 0; i < loadMapGround.Length; i++)
        {
            // Assets that are not GameObjects become null entries, and RandomMap can still pick
            // them.
            cacheMapGround[i] = loadMapGround[i] as GameObject;
        }



        // Both starting pieces use prefab 0, so the ground folder must contain at least one asset.
        var cacheMapGround1 = Instantiate(cacheMapGround[0], new Vector3(0, offsetMap, 0), Quaternion.identity) as GameObject;
        map1 = cacheMapGround1.transform;
        map1.rotation = Quaternion.Euler(0, 0, 0);

        var cacheMapGround2 = Instantiate(cacheMapGround[0], new Vector3(0, offsetMap, 0), Quaternion.identity) as GameObject;
        map2 = cacheMapGround2.transform;
        map2.rotation = Quaternion.Euler(offsetRot, 0, 0);

        if(map1.GetComponent<EnviromentParentV001>() != null)
        {
            map1Parent = map1.GetComponent<EnviromentParentV001>();
            map1Parent.initialization();
        }

        if (map2.GetComponent<EnviromentParentV001>() != null)
        {
            map2Parent = map2.GetComponent<EnviromentParentV001>();
            map2Parent.initialization();
        }

        Resources.UnloadUnusedAssets();
    }

    private int RandomMap()
    {
        // The integer overload of Random.Range excludes its maximum, so the result is a valid
        // index from 0 to Length - 1.
        return Random.Range(0, cacheMapGround.Length);
    }
    #endregion
}
