/*
 * Spawns the pooled dash pickup on a fixed 40 to 50 second delay, at a random height. It uses the
 * same 5% dream-row variant as the flame spawn, and returns positions as offsets for
 * PlatformControllerScript to shift into place.
 */
using UnityEngine;
using System.Collections;

public class DashSpawn : LevelSpawns {

  public DashSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform, Material[] colorMats, PlatformControllerScript.Formation[] formation) {
    this.nextTime = next;
    this.maxTime = max;
    this.spawnOffset = offset;
    this.canSpawnOnPlatforms = canSpawnPlatform;
    this.dreamColourMats = colorMats;
    this.formations = formation;
  }

  public override void SetNextTime(float now) {
    // The float overload of Random.Range includes both ends, so the gap is anywhere from 40 to 50
    // seconds.
    this.nextTime = now + UnityEngine.Random.Range(40f, 50f);
  }
  public override ArrayList GetSpawns(bool onPlatform) {
    ArrayList spawns = new ArrayList();
    if (PlatformControllerScript.spawnPowerups) {
      GameObject g = ObjectPooler.main.GetDashInstance();
      Vector3 pos = new Vector3(0.0f, 0.0f, 0.0f);
      if (onPlatform) {
        // The int Range excludes its maximum, so y is 2.4, 3.4, 4.4 or 5.4 on a platform and up to
        // 8.4 on the ground.
        pos.y = 0.4f + UnityEngine.Random.Range(2, 6);
      } else {
        pos.y = 0.4f + UnityEngine.Random.Range(2, 9);
      }
      // The 5% branch drops the pickup to y 1.4 or 2.4, lays the dreams 1.5 left, then moves the
      // dash 3 up and 1.5 right to sit above the row.
      if (UnityEngine.Random.value > 0.95f && PlatformControllerScript.spawnDreams) {
        pos.y = 0.4f + UnityEngine.Random.Range(1, 3);
        foreach (Vector2 v in formations[9].position) {
          CreateSmallPickup(ObjectPooler.main.GetSmallDreamInstance(), pos + new Vector3(v.x - 1.5f, v.y, 0));
        }
        pos.y = pos.y + 3;
        pos.x = pos.x + 1.5f;
      }
      g.transform.position = pos;
      spawns.Add(g);
    }
    return spawns;
  }
}
