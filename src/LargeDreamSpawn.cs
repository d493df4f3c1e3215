/*
 * Places a flying group of small dream pickups from the formation at index 9 with one large dream
 * pickup above them, 6 to 10 seconds apart. Each pickup gets its tier, amount and colour through
 * the base class helpers, and all of them are returned so the controller can shift them into
 * place.
 */
using UnityEngine;
using System.Collections;

public class LargeDreamSpawn : LevelSpawns {

  public LargeDreamSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform, Material[] colorMats, PlatformControllerScript.Formation[] formation) {
    this.nextTime = next;
    this.maxTime = max;
    this.spawnOffset = offset;
    this.canSpawnOnPlatforms = canSpawnPlatform;
    this.dreamColourMats = colorMats;
    this.formations = formation;
  }
	
  public override void SetNextTime(float now) {
    this.nextTime = now + UnityEngine.Random.Range(6f, 10f);
  }
  public override ArrayList GetSpawns(bool onPlatform) {
    ArrayList spawns = new ArrayList();
    if (PlatformControllerScript.spawnDreams) {
      // Only 20% of triggers produce anything; the controller has already reset nextTime, so a
      // failed roll still uses up this turn.
      if (UnityEngine.Random.value < 0.2f) {
        // Random.Range(2, 4) returns 2 or 3, so the base height is 2.1 or 3.2.
        Vector3 pos = new Vector3(0.0f, UnityEngine.Random.Range(2, 4)*1.1f - 0.1f, 0.0f); //flying
        foreach (Vector2 position in formations[9].position) {
          GameObject dreamObject = ObjectPooler.main.GetSmallDreamInstance();
          CreateSmallPickup(dreamObject, pos + new Vector3(position.x, position.y, 0));
          dreamObject.transform.localScale = new Vector3(1f, 1f, 1f);
          // Each small dream is added to the result, so the controller's position offset moves it
          // along with the large one.
          spawns.Add(dreamObject);
        }
        GameObject largeDreamObject = ObjectPooler.main.GetLargeDreamInstance();
        if (largeDreamObject != null) {
          // The large pickup goes 3 right and 3 up from the base, and CreateLargePickup gives it
          // five times the small amount per tier.
          CreateLargePickup(largeDreamObject, pos + new Vector3(3.0f, 3f, 0));
          largeDreamObject.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
          spawns.Add(largeDreamObject);
        }
      }
    }
    return spawns;
  }
}
