/*
 * Abstract base for bosses. It holds positioning values and the done flags that subclasses set,
 * counts hits, and spawns reward pickups.
 */
using UnityEngine;
using System.Collections;

public abstract class BossScript : MonoBehaviour {
    public GameObject smokeTrail;
    public GameObject sparkTrail;

    public float bossPositionOffsetX = 40f;
    public float bossPositionOffsetY = 20f;
    public float bossVelocityX = 2f;
    public float bossVelocityY = 2f;

    protected float bossSpeedMult = 1f;

    public BossController bossController;
    public GameObject ground;

    public bool spawningDone;
    public bool dyingDone;
    public bool runningDone;

    protected BossController.BossState currentState;

    protected int bossHits = 0;

    public abstract void Start ();
    public abstract void Update ();

    public abstract void StopSpawns ();

    public virtual void SetBossState (BossController.BossState state) {
        currentState = state;
    }

    public abstract void AnimateDamage ();

    /// <summary>
    /// The first hit sets bossSpeedMult to 0.75 and the second to 0.5; later hits leave it, and
    /// each hit calls AnimateDamage.
    /// </summary>
    public void hitBoss () {
        bossHits ++;

        if (bossHits == 1) {
            bossSpeedMult = 0.75f;
        }
        if (bossHits == 2) {
            bossSpeedMult = 0.5f;
        }

        AnimateDamage ();
    }

    public IEnumerator SpawnDreams (int dreamReward) {
        // Re-adding this offset (4 units further left) to targetPoint for each dream keeps the
        // spawn point fixed relative to it as it moves. Each dream is worth 1, spaced 0.02 s
        // apart, and dreamReward of 0 or less spawns none.
        Vector3 pos = transform.position - GameController.main.targetPoint.transform.position;
        pos.x -= 4;

        for (int i = 0; i < dreamReward; i ++) {
            GameObject dream = ObjectPooler.main.GetSmallDreamInstance ();
            dream.transform.position = GameController.main.targetPoint.transform.position + pos;
            dream.GetComponent<PickupDream> ().pickupAmount = 1;
            dream.GetComponent<PickupDream> ().MoveToBank (true);
            yield return new WaitForSeconds (0.02f);
        }
    }
}
