/*
 * Spawns one pooled flame pickup at a random height. When dreams are enabled, it has a 5% chance
 * to also lay small dream pickups from the formation at index 9 and to lift the flame above them.
 * Its returned positions are offsets that PlatformControllerScript then shifts onto the spawner or
 * a platform.
 */
using UnityEngine;
using System.Collections;

public class ArmorSpawn : LevelSpawns {

  public ArmorSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform, Material[] colorMats, PlatformControllerScript.Formation[] formation) {
    this.nextTime = next;
    this.maxTime = max;
    this.spawnOffset = offset;
    this.canSpawnOnPlatforms = canSpawnPlatform;
    this.dreamColourMats = colorMats;
    this.formations = formation;
    // Overrides the base default of 0.95, so the controller's spawnChance > Random.value roll
    // passes unless Random.value returns exactly 1.
    this.spawnChance = 1f;
  }
  public override void SetNextTime(float now) {
    // The delay is centred on GameController's power-up power at index 4, so it changes with that
    // value instead of being fixed.
    float baseTime = GameController.main.GetPowerUpPower(4);
    // Next time is baseTime plus or minus 1 second from now.
    this.nextTime = now + UnityEngine.Random.Range(baseTime - 1, baseTime + 1);
  }
  public override ArrayList GetSpawns(bool onPlatform) {
    ArrayList spawns = new ArrayList();
    if (PlatformControllerScript.spawnPowerups) {
      GameObject g = ObjectPooler.main.GetFlameInstance();
      if (g != null) {
        Vector3 pos = new Vector3(0.0f, 0.0f, 0.0f);
        if (onPlatform) {
          pos.y = 0.4f + UnityEngine.Random.Range(2, 6);
        } else {
          pos.y = 0.4f + UnityEngine.Random.Range(2, 9);
        }
        if (UnityEngine.Random.value > 0.95f && PlatformControllerScript.spawnDreams) {
          // Range(1, 3) gives 1 or 2, so the dream row sits at y 1.4 or 2.4, and the flame ends 3
          // higher and 1.5 right, e.g. (1.5, 4.4).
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
    }
    return spawns;
  }
}
