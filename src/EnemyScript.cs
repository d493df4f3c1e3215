/*
 * Drives one pooled enemy. Each frame it despawns once it is 45 units behind the target x or below
 * -200. While the player is in range it turns its waist toward them, and a ranged enemy charges
 * and then fires a pooled projectile on a shot timer. PositionDeath, guarded by isHit so it runs
 * once, turns the enemy into a ragdoll pushed away from a hit point and spawns dream pickups.
 */
using System.Collections;
using UnityEngine;

public class EnemyScript : MonoBehaviour {

	public int dreamReward = 5;
	public bool rangedEnemy;

	public GameObject projectilePoint;
	public GameObject projectile;
	public ParticleSystem gunWarmup;

	public GameObject waistPivot;

	public AudioSource audioSourceShoot;
	public AudioSource audioSourceDeath;

	public float shotInterval = 2f;
	public float projectileSpeed = 2f;

	public float startWait = 0.6f;
	public float startWaitRange = 0.3f;
	public float minXShootRange = 15;

	Vector3[] prevRagdollPositions;
	public Rigidbody[] ragdolls;
	/// <summary>
	/// Time.time of the last shot or rejected shot; firing is due once more than shotInterval has
	/// passed since then.
	/// </summary>
	float time;
	bool isHit;
	bool isCharging;

	// Use this for initialization
	void Start () {
		startWait += Random.Range (-startWaitRange, startWaitRange);
		// Backdates the timer so the first shot comes startWait after Start: with startWait 0.6 ±
		// 0.3, firing opens 0.3 to 0.9 s in, and charging starts 0.5 s earlier (at once if
		// startWait is under 0.5).
		time = Time.time - shotInterval + startWait;
		prevRagdollPositions = new Vector3[ragdolls.Length];
    }

	// Update is called once per frame
	void Update () {

		if (transform.position.x <= GameController.main.GetTargetXPos () - 45 || transform.position.y < -200)
			Deactivate ();

		if (!isHit) {
			Vector3 aimObjectClosePos = GameController.main.playerControl.transform.position;
			Vector3 aimObjectFarPos = GameController.main.playerControl.transform.position;

			if (GameController.main.playerControl.enemyAimPos != null) {
				aimObjectClosePos = GameController.main.playerControl.enemyAimPos.transform.position;
				aimObjectFarPos = GameController.main.playerControl.enemyAimPos.transform.parent.position;
			}
			// Absolute steepness of the line from the close point to the enemy; it stays under 70°
			// only when the enemy is ahead of that point and not far above or below it.
			float aimAngle = Mathf.Abs (Mathf.Atan2 (this.transform.position.y - aimObjectClosePos.y, this.transform.position.x - aimObjectClosePos.x));

			if(aimObjectFarPos.y > -10 && transform.position.x - aimObjectFarPos.x > minXShootRange && aimAngle < 70f /180f * Mathf.PI){
				waistPivot.transform.LookAt (aimObjectFarPos);
				Vector3 temp = waistPivot.transform.localRotation.eulerAngles;
				temp.y -= 50f;
				temp.x -= 20f;
				waistPivot.transform.localRotation = Quaternion.Euler (temp);
			}else{
				Vector3 newEuler = waistPivot.transform.localRotation.eulerAngles;
				// Out of range, the waist eases back to neutral at up to 80° per second;
				// MoveTowardsAngle takes the short way across 360°.
				newEuler.x = Mathf.MoveTowardsAngle (newEuler.x, 0, 80.0f * Time.deltaTime);
				newEuler.y = Mathf.MoveTowardsAngle (newEuler.y, 0, 80.0f * Time.deltaTime);
				
				waistPivot.transform.localRotation = Quaternion.Euler (newEuler);
			}

			if (rangedEnemy) {
				if (time < Time.time - shotInterval + 0.5f && !isCharging && aimObjectClosePos.y > -10) {
					// The required lead shrinks with game speed: 15 - 0.51 × 10 = 9.9 at
					// globalSpeed 10.
					if (transform.position.x - aimObjectFarPos.x > minXShootRange - 0.51f * GameController.globalSpeed && aimAngle < (70f / 180f * Mathf.PI)) {
						isCharging = true;
						gunWarmup.enableEmission = true;
						gunWarmup.Play ();
						AudioController.Play2dAudio (AudioController.main.enemyCharging.RandomElement (), 1);
					}
				}
				if (time < Time.time - shotInterval && aimObjectClosePos.y > -10) {
					if (transform.position.x - aimObjectFarPos.x > minXShootRange - 0.51f * GameController.globalSpeed && aimAngle < (70f / 180f * Mathf.PI)) {
						Vector3 variance = Random.insideUnitSphere;
						Vector3 aimPoint = aimObjectFarPos + variance;
						// Atan of the slope lies in (-90°, 90°), so only a positive slope of at
						// least tan 70° (about 2.75) rejects the shot.
						float ang = Mathf.Atan ((aimPoint.y - projectilePoint.transform.position.y) / (aimPoint.x - projectilePoint.transform.position.x));
						if (ang < 70f / 180f * Mathf.PI) {
							GameObject ball = ObjectPooler.main.GetProjectileInstance (projectilePoint.transform.position, Quaternion.identity);
							Projectile b = ball.GetComponent<Projectile> ();
							
							if (!GameController.main.playerControl.isDead) {
								// A live player is aimed at exactly, with x forced non-positive
								// and z flattened to the play plane; after the player dies, the
								// jittered far point is used.
								b.direction = aimObjectClosePos - projectilePoint.transform.position;
								if (b.direction.x > 0)
									b.direction.x *= -1f;
								b.direction.z = 0;
							} else {
								b.direction = aimPoint - projectilePoint.transform.position;
							}
			
							b.speed = projectileSpeed;
							
							time = Time.time;
							animation.Play ();
							gunWarmup.Stop ();
							isCharging = false;
							AudioController.Play3dAudio (AudioController.main.enemyShooting.RandomElement (), audioSourceShoot, 0.2f);
							audio.volume = GameController.main.soundVolume;
							audio.Play ();
						} else {
							// A rejected shot cancels the charge and restarts the interval, so the
							// charge does not start again on the next frame.
							time = Time.time;
							gunWarmup.Stop ();
							isCharging = false;
						}
					}
				}
			}
		}
	}

	public void Death (string method = "none") {
		PositionDeath (GameController.main.player.transform.position + Vector3.up, method);
	}

	public void PositionDeath (Vector3 pos) {
		PositionDeath (pos, "none");
	}
	
	public void PositionDeath (Vector3 pos, string method = "none") {
        if (!isHit) {
            isHit = true;
            tag = "Untagged";
            transform.parent = null;

            gunWarmup.Stop ();
            gunWarmup.Clear ();
            
            AchievementController.main.AddCumulativeConeKill ();
            
            // A "gs" kill also counts toward that achievement and lifts the hit point 2 units,
            // which tilts the push below it downward.
            if (method == "gs") {
            	AchievementController.main.AddMeteorSlam ();
                pos += Vector3.up * 2;
            }
            
            rigidbody.constraints = 0;
            rigidbody.isKinematic = false;

            AudioController.Play3dAudio (AudioController.main.enemyDying.RandomElement (), audioSourceDeath, 1f);

            for (int i = 0; i < ragdolls.Length; i++) {

                ragdolls [i].isKinematic = false;
                ragdolls [i].collider.isTrigger = false;

                if (ragdolls [i].collider.enabled)
                    Physics.IgnoreCollision (ragdolls [i].collider, GameController.main.player.collider);
                
                // The push is the vector from hit point to enemy plus a random x in [1,2], y in
                // [0,1] and z in [-1,1], all times 2000, applied at the player's position.
                ragdolls [i].AddForceAtPosition (
                    (transform.position - pos +
					new Vector3 (Random.value + 1, Random.value, -2 * Random.value + 1))
					* 2000, GameController.main.player.transform.position);
                
                prevRagdollPositions [i] = ragdolls [i].position;
            }
            
            Physics.IgnoreCollision (collider, GameController.main.player.collider);
            StartCoroutine (SpawnDreams ());
        }
    }

	/// <summary>
	/// Spawns dreamReward pickups worth 1 each, 0.03 s apart, so 5 pickups appear over about 0.12
	/// s.
	/// </summary>
	public IEnumerator SpawnDreams () {

		for (int i = 0; i < dreamReward; i++) {
			GameObject dream = ObjectPooler.main.GetSmallDreamInstance ();
			dream.transform.position = transform.position + Vector3.up * 1.5f;
			dream.GetComponent<PickupDream> ().MoveToPlayer (true);
			dream.GetComponent<PickupDream> ().pickupAmount = 1;
			yield return new WaitForSeconds (0.03f);
		}
	}

	/// <summary>
	/// An enemy that was never hit is only switched off; a hit one goes back through
	/// ObjectPooler.main.ResetEnemyInstance.
	/// </summary>
	void Deactivate () {
		if (!isHit) {
			gameObject.SetActive (false);
			audio.Stop ();
		} else {
			ObjectPooler.main.ResetEnemyInstance (gameObject);
		}
	}
}
