/*
 * Defines the shared shape of every spawn entry the platform controller schedules. Each entry has
 * a next allowed time, an expiry, a lane (top, bottom or both), a gap hint and a trigger chance.
 * Subclasses return objects placed at local offsets. The protected helpers turn a pooled dream
 * object into a pickup whose amount, material and colour depend on a random tier capped by
 * distance and power-up level.
 */
using System.Collections;

public abstract class LevelSpawns {
	public enum spawnPlace{TOP, BOTTOM, BOTH};

  public UnityEngine.Material[] dreamColourMats;
  public PlatformControllerScript.Formation[] formations;
  public float nextTime;
  /// <summary>
  /// The controller removes the entry once Time.time passes this; -1 keeps the entry forever.
  /// </summary>
  public float maxTime;
  public spawnPlace canSpawnOnPlatforms;
  /// <summary>
  /// Sets how long the controller waits before the next spawn in the same lane; on platforms it is
  /// also the length this entry needs.
  /// </summary>
  public float spawnOffset;

  /// <summary>
  /// Compared against Random.value each time the entry is picked; a failed roll leaves nextTime
  /// unchanged.
  /// </summary>
  public float spawnChance = 0.95f;

  public abstract ArrayList GetSpawns(bool onPlatform);
  /// <summary>
  /// now is the current time; subclasses add their own delay to it.
  /// </summary>
  public abstract void SetNextTime(float now);

  protected void CreateSmallPickup(UnityEngine.GameObject pickup, UnityEngine.Vector3 position) {
    if (pickup) {
      pickup.transform.position = position;
      _CreatePickup(pickup, 1);
    }
  }
  protected void CreateLargePickup(UnityEngine.GameObject pickup, UnityEngine.Vector3 position) {
    if (pickup) {
      pickup.transform.position = position;
      _CreatePickup(pickup, 5);
    }
  }

  protected void _CreatePickup(UnityEngine.GameObject pickup, int count) {
    // The tier is whole thousands of distance, capped by power-up power at index 0. For example,
    // 3500 distance with power 2 gives 3, which is capped to 2, and Range(0, 3) then picks 0, 1 or
    // 2.
    int tier = UnityEngine.Mathf.FloorToInt(GameController.main.GetTotalDistance() / 1000);
    if (GameController.main.GetPowerUpPower(0) < tier) {
      tier = (int)GameController.main.GetPowerUpPower(0);
    }
    tier = UnityEngine.Random.Range(0, UnityEngine.Mathf.Clamp(tier, 0, 5) + 1);

    PickupDream pd = pickup.GetComponent<PickupDream>();

    // Gives count × (tier + 1), e.g. a large pickup (count 5) at tier 2 is worth 15.
    pd.pickupAmount = count * tier + count;

    // Tier is always 0 to 5 here, so dreamColourMats needs six entries to cover every tier.
    pd.meshRenderer.material = dreamColourMats[tier];
    pd.particleSystem.startColor = GetColour(tier);
    pd.pLight.color = GetColour(tier);
  }

  /// <summary>
  /// Maps each tier 0 to 5 to a fixed colour for the particles and light; the white default is
  /// never reached from _CreatePickup.
  /// </summary>
  private UnityEngine.Color GetColour(int tier) {
    switch (tier) {
      case 0:
        return new UnityEngine.Color(0.4f, 0.4f, 1.0f);
      case 1:
        return new UnityEngine.Color(0.4f, 1.0f, 0.4f);
      case 2:
        return new UnityEngine.Color(1.0f, 1.0f, 0.4f);
      case 3:
        return new UnityEngine.Color(1.0f, 0.7f, 0.4f);
      case 4:
        return new UnityEngine.Color(1.0f, 0.4f, 0.4f);
      case 5:
        return new UnityEngine.Color(1.0f, 0.4f, 1.0f);
      default:
        return new UnityEngine.Color(1.0f, 1.0f, 1.0f);
    }
  }
}
