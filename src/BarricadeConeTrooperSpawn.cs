/*
 * Builds a pair made of a pooled enemy and a pooled crate, with fixed offsets and an 8 to 13
 * second delay between uses.
 */
using UnityEngine;
using System.Collections;

public class BarricadeConeTrooperSpawn : LevelSpawns {

  public BarricadeConeTrooperSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform) {
    this.nextTime = next;
    this.maxTime = max;
    this.spawnOffset = offset;
    this.canSpawnOnPlatforms = canSpawnPlatform;
  }
	
  public override void SetNextTime(float now) {
    this.nextTime = now + UnityEngine.Random.Range(8f, 13f);
  }
  public override ArrayList GetSpawns(bool onPlatform) {
    ArrayList spawns = new ArrayList();
    if (PlatformControllerScript.spawnEnemies) {
      GameObject g = ObjectPooler.main.GetEnemyInstance();
      GameObject c = ObjectPooler.main.GetCrateInstance();
      // GameObject converts to false when missing, so if either pool returns nothing, neither
      // object is placed and an empty list goes back.
      if (g && c) {
        // Kinematic so physics does not move the crate from its set offset.
        c.rigidbody.isKinematic = true;
        if (!onPlatform) {
          // Off a platform the enemy sits 0.3 lower; the crate offset is the same in both cases.
          g.transform.position = new Vector3(0.0f, -0.3f, 0.0f);
          c.transform.position = new Vector3(-2.1f, 1.05f, -1.2f);
        } else {
          g.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
          c.transform.position = new Vector3(-2.1f, 1.05f, -1.2f);
        }
        spawns.Add(g);
        spawns.Add(c);
      }
    }
    return spawns;
  }
}
