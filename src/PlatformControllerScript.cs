/*
 * Runs level generation as the spawner's transform moves forward. Each frame it may run one
 * ground-lane spawn entry. When the spawner passes nextPlatformDist, it places a pooled platform
 * and may run one entry on that platform's top. Entries come from spawnList, plus timed power-up
 * entries in biasList. Each lane has its own last-spawn time and gap, and the gap is scaled by
 * speed. Elapsed time unlocks five difficulty steps that add entries and shorten the minimum gap.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Xml.Serialization;
using System;

public class PlatformControllerScript : MonoBehaviour {

  public static PlatformControllerScript main = null;
  public Formation[] formations;
  public GameObject ground;
  public Material[] dreamColourMats;
  public GameObject lastPlat;
  /// <summary>
  /// The spawner x at which the next platform is due; CreateNewPlatform moves it ahead after each
  /// placement.
  /// </summary>
  public float nextPlatformDist = 60f;
  public float platformHeight = 11f;
  public float difficultyTime1 = 100f;

  /// <summary>
  /// Global toggles checked here and by the spawn classes before they fetch objects from the pools.
  /// </summary>
  public static bool spawnEnemies = true;
  public static bool spawnPlatforms = true;
  public static bool spawnObstacles = true;
  public static bool spawnDreams = true;
  public static bool spawnPowerups = true;

  private ArrayList spawnList = new ArrayList();
  //this ArrayList is a list with levelSpawn, each one is an enemy or obstacle that spawn on the level
  //the LevelSpawns class is an abstract class from which extends every other spawn

  public ArrayList biasList = new ArrayList();
  //basically a list to get the power ups and others times

  private float timeStart;

  /// <summary>
  /// Ground-lane gate: a spawn may run only once Time.time passes this time plus spawnOffsetTime
  /// scaled by speed.
  /// </summary>
  private float lastObstacleSpawnTime;
  private float spawnOffsetTime = 0.4f;

  /// <summary>
  /// Platform-lane gate, kept apart from the ground lane so the two don't delay each other.
  /// </summary>
  private float lastObstacleSpawnTimePlat;
  private float spawnOffsetTimePlat = 0.4f;


  /// <summary>
  /// Seconds after timeStart at which each difficulty step fires; difficultyFlags has one flag per
  /// entry so each step runs only once.
  /// </summary>
  private float[] difficultyTimes = { 40f, 80f, 160f, 240f, 320f};
  private bool[] difficultyFlags = new bool[5];

  /// <summary>
  /// Base of every gap; each of the five difficulty steps lowers it by 0.2, down to 0.4.
  /// </summary>
  private float minOffsetTime = 1.4f;


  private void Start() {
    main = this;
    timeStart = Time.time;
    lastObstacleSpawnTime = Time.time;
    // Every entry below gets maxTime -1, so none of them ever expires.
    lastObstacleSpawnTimePlat = Time.time;

    //SPIKES
    spawnList.Add(new SpikeSpawn(timeStart + 8.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 10, LevelSpawns.spawnPlace.BOTTOM));
    spawnList.Add(new SpikeSpawn(timeStart + 12.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 10, LevelSpawns.spawnPlace.BOTTOM));
    spawnList.Add(new SpikeSpawn(timeStart + 20.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 10, LevelSpawns.spawnPlace.BOTTOM));

    //CONE TROOPERS
    spawnList.Add(new RifleConeTrooperSpawn(timeStart + 10.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 10, LevelSpawns.spawnPlace.BOTH));
    spawnList.Add(new RifleConeTrooperSpawn(timeStart + 20.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 10, LevelSpawns.spawnPlace.BOTH));

    //DREAMS
    spawnList.Add(new SimpleDreamSpawn(timeStart + 5.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));
    spawnList.Add(new SimpleDreamSpawn(timeStart + 6.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.TOP, dreamColourMats, formations));

    spawnList.Add(new SimpleDreamSpawn(timeStart + 12.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));
    spawnList.Add(new SimpleDreamSpawn(timeStart + 13.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.TOP, dreamColourMats, formations));

    spawnList.Add(new SimpleDreamSpawn(timeStart + 12.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));
    spawnList.Add(new SimpleDreamSpawn(timeStart + 13.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.TOP, dreamColourMats, formations));


    spawnList.Add(new LargeDreamSpawn(timeStart + 20.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));
    spawnList.Add(new LargeDreamSpawn(timeStart + 20.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));

    // Power-up entries start 20 to 24, 42.5 to 46.5 and 31.25 to 35.25 seconds in; after that
    // their own SetNextTime sets their pace.
    biasList.Add(new MagnetSpawn(timeStart + 20.0f + UnityEngine.Random.Range(0.0f, 4.0f), -1, 5, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));
    biasList.Add(new DashSpawn(timeStart + 42.5f + UnityEngine.Random.Range(0.0f, 4.0f), -1, 5, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));
    biasList.Add(new ArmorSpawn(timeStart + (12.5f + 18.75f) + UnityEngine.Random.Range(0.0f, 4.0f), -1, 5, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));
  }


  private void Update() {
    if (GameController.globalSpeed > 0) {
      // Faster than default gives accel below 1 and a shorter gap, e.g. default 10 at speed 20
      // halves it.
      float accel = GameController.globalDefaultSpeed / GameController.globalSpeed;
      if (Time.time > lastObstacleSpawnTime + spawnOffsetTime * accel) {

        LevelSpawns spawn = GetRandomFromList(LevelSpawns.spawnPlace.BOTTOM);

        // nextTime is a time, not a gap, so accel does not scale it.
        if (spawn != null && spawn.nextTime < Time.time) {
          // A failed roll leaves lastObstacleSpawnTime unchanged, so another entry is tried on the
          // next frame.
          if (spawn.spawnChance > UnityEngine.Random.value) {
            spawn.SetNextTime(Time.time);
            ArrayList list = spawn.GetSpawns(false);
            foreach (GameObject go in list) {
              // Only x and z take the spawner's position; the y returned by the entry is used as
              // the height in the world.
              go.transform.position = new Vector3(go.transform.position.x + transform.position.x, go.transform.position.y, go.transform.position.z + transform.position.z);
            }
            // An offset of 10 gives 10 × 0.5 / 25 + 1.4 = 1.6 seconds before the next ground
            // spawn, at default speed and base minimum.
            spawnOffsetTime = spawn.spawnOffset * 0.5f / 25f + minOffsetTime;

            lastObstacleSpawnTime = Time.time;
          }
        }
      }

      if (transform.position.x > nextPlatformDist && spawnPlatforms) {
        // Passes the field by ref, so the method writes the new trigger distance straight back.
        CreateNewPlatform(ref nextPlatformDist, platformHeight);
      }
      CheckSpawnPoolUpdate();
    }
  }


  private void CreateNewPlatform(ref float nextPlatformDist, float lastPlatHeight) {
    float accel = GameController.globalDefaultSpeed / GameController.globalSpeed;
    GameObject spawned;
    float next = UnityEngine.Random.value;
    // At distance 0 a roll under 0.7 gives a large platform and one under 0.9 a medium; by 5000
    // the thresholds are 0.3 and 0.65. The first 10 seconds always give large, and the first 20
    // never give small.
    if (next < (0.7f - GameController.main.GetTotalDistance() / 12500f) || (Time.time - timeStart) < 10.0f) {
      spawned = ObjectPooler.main.GetLargePlatformInstance(UnityEngine.Random.Range(0, ObjectPooler.main.largePlatformPrefab.Length), Vector3.zero, Quaternion.identity);
    } else if (next < (0.9f - GameController.main.GetTotalDistance() / 20000f) || (Time.time - timeStart) < 20.0f) {
      spawned = ObjectPooler.main.GetMedPlatformInstance(UnityEngine.Random.Range(0, ObjectPooler.main.medPlatformPrefab.Length), Vector3.zero, Quaternion.identity);
    } else {
      spawned = ObjectPooler.main.GetSmallPlatformInstance(UnityEngine.Random.Range(0, ObjectPooler.main.smallPlatformPrefab.Length), Vector3.zero, Quaternion.identity);
    }

    // If the pool has nothing free, the next try waits 100 units further on.
    if (spawned == null) {
      nextPlatformDist = transform.position.x + 100;
      return;
    }

    spawned.collider.enabled = true;

    // The next trigger is this platform's width plus a gap that grows with speed, from 0.5 to 2.9
    // times globalSpeed.
    nextPlatformDist = transform.position.x + spawned.collider.bounds.size.x + UnityEngine.Random.Range(GameController.globalSpeed * 0.5f, GameController.globalSpeed * 2.9f);

    float xOffset = spawned.collider.bounds.extents.x;

    // The x is shifted by half the collider width so the platform runs forward from the spawner's
    // x rather than straddling it.
    spawned.transform.position = new Vector3(transform.position.x + xOffset, lastPlatHeight, transform.position.z);

    lastPlat = spawned;

    //-------SPAWN OBSTACLE-------
    if (Time.time > lastObstacleSpawnTimePlat + spawnOffsetTimePlat * accel) {

      LevelSpawns spawn = GetRandomFromList(LevelSpawns.spawnPlace.TOP);

      if (spawn != null && spawn.nextTime < Time.time) {
        // The platform must be longer than half the entry's spawnOffset, or no spawn runs on it.
        if (spawned.collider.bounds.size.x - spawn.spawnOffset / 2 > 0) {
          if (spawn.spawnChance > UnityEngine.Random.value) {
            spawn.SetNextTime(Time.time);
            ArrayList list = spawn.GetSpawns(true);
            // Splits the usable length into 5-unit slots, e.g. width 30 and offset 10 give (30 −
            // 5) / 5 = 5 slots, with start 0 to 4.
            int count = Mathf.CeilToInt((spawned.collider.bounds.size.x - spawn.spawnOffset / 2) / 5.0f);
            int start = UnityEngine.Random.Range(0, count);

            // The objects land 5 + 5 × start units from the platform's left edge, at the
            // platform's y plus its full collider height.
            float offsetX = spawned.transform.position.x - spawned.collider.bounds.extents.x + 5 + 5 * start;
            float offsetY = spawned.transform.position.y + spawned.collider.bounds.size.y;
            float offsetZ = transform.position.z;
            Vector3 spawnedPos = new Vector3(offsetX, offsetY, offsetZ);

            foreach (GameObject go in list) {
              // Unlike the ground lane, y is offset too, so entries return heights relative to the
              // platform top.
              go.transform.position = new Vector3(go.transform.position.x + spawnedPos.x, go.transform.position.y + spawnedPos.y, go.transform.position.z + spawnedPos.z);
            }
            spawnOffsetTimePlat = spawn.spawnOffset * 0.5f / 25f + minOffsetTime;
            lastObstacleSpawnTimePlat = Time.time;
          }
        }
      }
    }
    //----------------------------
  }

  /// <summary>
  /// Runs each difficulty step once, then drops expired entries from both lists. New entries are
  /// timed from timeStart, so by the time their step fires, their nextTime has usually already
  /// passed and they can be picked at once.
  /// </summary>
  private void CheckSpawnPoolUpdate() {
    //-----DIFFICULTY-------
    for (int i = 0; i < difficultyTimes.Length; i++) {
      if (Time.time - timeStart > difficultyTimes[i] && !difficultyFlags[i]) {
        switch (i) {
          case 0:
            spawnList.Add(new RifleConeTrooperSpawn(timeStart + 6.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.TOP));
            spawnList.Add(new TrapDreamSpawn(timeStart + 4.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 12, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));
            spawnList.Add(new WallSpawn(timeStart + 12.0f + UnityEngine.Random.Range(0.0f, 4.0f), -1, 10, LevelSpawns.spawnPlace.TOP));
            spawnList.Add(new SpikeFieldSpawn(timeStart + 10.0f + UnityEngine.Random.Range(0.0f, 2.0f), -1, 15, LevelSpawns.spawnPlace.BOTTOM));
            spawnList.Add(new SimpleDreamSpawn(timeStart + 2.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));
            minOffsetTime -= 0.2f;
            break;
          case 1:
            spawnList.Add(new RifleConeTrooperSpawn(timeStart + 8.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 10, LevelSpawns.spawnPlace.BOTH));
            spawnList.Add(new SpikeSpawn(timeStart + 4.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.TOP));
            spawnList.Add(new UnderSpikeSpawn(timeStart + 10.0f + UnityEngine.Random.Range(0.0f, 2.0f), -1, 5, LevelSpawns.spawnPlace.TOP));
            spawnList.Add(new SimpleDreamSpawn(timeStart + 2.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.TOP, dreamColourMats, formations));
            minOffsetTime -= 0.2f;
            break;
          case 2:

            spawnList.Add(new WallSpawn(timeStart + 12.0f + UnityEngine.Random.Range(-0.4f, 0.4f), -1, 10, LevelSpawns.spawnPlace.TOP));
            spawnList.Add(new RifleConePatrolSpawn(timeStart + 4.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 9, LevelSpawns.spawnPlace.TOP));
            spawnList.Add(new SpikeFieldSpawn(timeStart + 10.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 20, LevelSpawns.spawnPlace.BOTTOM));
            spawnList.Add(new SpikeSpawn(timeStart + 10.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.TOP));
            spawnList.Add(new LargeDreamSpawn(timeStart + 14.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));
            minOffsetTime -= 0.2f;
            break;
          case 3:
            spawnList.Add(new TrapDreamSpawn(timeStart + 8.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 12, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));
            spawnList.Add(new RifleConeTrooperSpawn(timeStart + 18.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 10, LevelSpawns.spawnPlace.BOTH));
            spawnList.Add(new UnderSpikeSpawn(timeStart + 4.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.TOP));
            spawnList.Add(new SimpleDreamSpawn(timeStart + 2.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.TOP, dreamColourMats, formations));
            minOffsetTime -= 0.2f;
            break;

          case 4:
            spawnList.Add(new RifleConeTrooperSpawn(timeStart + 12.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.TOP));
            spawnList.Add(new SpikeSpawn(timeStart + 8.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.TOP));
            spawnList.Add(new UnderSpikeSpawn(timeStart + 10.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.TOP));
            spawnList.Add(new LargeDreamSpawn(timeStart + 22.0f + UnityEngine.Random.Range(-1.4f, 1.4f), -1, 5, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations));
            minOffsetTime -= 0.2f;
            break;
        }
        difficultyFlags[i] = true;
      }
    }
		
    //-------CHECK SPAWNS-------
    ArrayList expiredSpawns = new ArrayList();
    foreach (LevelSpawns ls in spawnList) {
      if (ls.maxTime < Time.time && ls.maxTime != -1)
        expiredSpawns.Add(ls);
    }
    // Removal happens in a second loop because changing an ArrayList while a foreach walks it
    // throws InvalidOperationException.
    foreach(LevelSpawns ls in expiredSpawns) {
      spawnList.Remove(ls);
    }
    ArrayList expiredBias = new ArrayList();
    foreach (LevelSpawns ls in biasList) {
      if (ls.maxTime < Time.time && ls.maxTime != -1)
        expiredBias.Add(ls);
    }
    foreach (LevelSpawns ls in expiredBias) {
      biasList.Remove(ls);
    }
  }

  /// <summary>
  /// Resets only the clock and both lane gates; the lists, difficulty flags and minOffsetTime keep
  /// their current state.
  /// </summary>
  public void Restart() {
    timeStart = Time.time;
    lastObstacleSpawnTime = Time.time;
    lastObstacleSpawnTimePlat = Time.time;
  }

  /// <summary>
  /// Tries a random biasList entry first and takes it only if it is due and fits the lane.
  /// Otherwise it takes any spawnList entry that fits the lane, leaving the due check to the
  /// caller, and repeats until one is accepted.
  /// </summary>
  private LevelSpawns GetRandomFromList(LevelSpawns.spawnPlace spawnPlace) {
    bool done = false;
    LevelSpawns spawn = null;
    while (!done) {
      int i = UnityEngine.Random.Range(0, biasList.Count);
      spawn = (LevelSpawns)biasList[i];
      if (spawn != null && spawn.nextTime < Time.time) {
        if (spawn.canSpawnOnPlatforms == LevelSpawns.spawnPlace.BOTH || spawn.canSpawnOnPlatforms == spawnPlace) {
          done = true;
        }
      }
      if (!done) {
        i = UnityEngine.Random.Range(0, spawnList.Count);
        spawn = (LevelSpawns)spawnList[i];
        if (spawn.canSpawnOnPlatforms == LevelSpawns.spawnPlace.BOTH || spawn.canSpawnOnPlatforms == spawnPlace) {
          done = true;
        }
      }
    }
    return spawn;
  }

  /// <summary>
  /// Builds entries for both lanes with this controller's dream materials and formations.
  /// </summary>
  public SimpleDreamSpawn GetSimpleDreamSpawn(float start, float end, float offset) {
    return new SimpleDreamSpawn(start, end, offset, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations);
  }
  public QuickSquareSpawn GetQuickSquareSpawn(float start, float end, float offset) {
    return new QuickSquareSpawn(start, end, offset, LevelSpawns.spawnPlace.BOTH, dreamColourMats, formations);
  }

  [System.Serializable]
  public class Formation {
    public string name;
    public Vector2[] position;
  }
}
