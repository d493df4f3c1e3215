/*
 * Drives a machine-gun boss. Each frame, UpdateBehaviour aims a gun and fires timed runs of pooled
 * projectiles and grenades, then UpdateMovement positions the boss for the
 * BossController.BossState that SetBossState last received. While Fighting, a private
 * BossMachineGunState sub-state passes control between the two methods. A run picks one of three
 * shot patterns built in Start, and either fires in place or sends the boss to a top or bottom
 * station first. Afterwards the boss travels back and returns to Normal, which allows the next
 * run. The hit count from the base class scales the drift and spaces out the grenades.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossMachineGunScript : BossScript {
    // public
    public GameObject projectile;
    public GameObject coneTrooper;
    public GameObject coneTrooper2;
    public GameObject gun;

    // private
    private float boss1TimeLastArc;
    /// <summary>
    /// Seconds after a run ends (boss1TimeLastArc) before the next run may start.
    /// </summary>
    private float boss1TimeBetweenArcs = 5f;
    private float boss1TimeLastShot;
    private float boss1TimebetweenShots = 0.4f;
    private float boss1ProjectileSpeed = 20f;
    /// <summary>
    /// Shots in one run; also the length of every shotPattern row.
    /// </summary>
    private int boss1ShotsPerRun = 5;
    private int boss1ShotsCurrentRun;
    /// <summary>
    /// True from a run's start until its last shot, blocking a new run.
    /// </summary>
    private bool boss1StartArc;

    /// <summary>
    /// Runs finished since the last grenade; a grenade comes once this exceeds bossHits, then it
    /// resets to 0.
    /// </summary>
    private int boss1ArcsFired = 0;

    private Vector3[][] shotPattern;

    /// <summary>
    /// Rotation the gun eases toward each frame; origGunDir is the starting rotation, restored
    /// after a run's last shot.
    /// </summary>
    private Quaternion gunDirection;
    private Quaternion origGunDir;

    private GameObject boss1Grenade;
    private float boss1GrenadeStartTime;
    private float boss1GrenadeDelayTime = 2f;

    /// <summary>
    /// Running sum of the vertical wobble from UpdateMovement, added to every height target so
    /// targets move with the wobble.
    /// </summary>
    private float movYTotal;

    private float moveSpeedOnScreen = 7f;
    /// <summary>
    /// Station offsets from the controller: X1/Y1 for MovingTop, X2/Y2 for MovingBottom.
    /// </summary>
    private float offsetX1 = 22f;
    private float offsetY1 = 20f;

    private float offsetX2 = 22f;
    private float offsetY2 = 8f;

    private float crashSpeed = 20f;

    /// <summary>
    /// Pattern row of the current run, 0 to 2; it also chooses the movement states before and after
    /// the run.
    /// </summary>
    private int pattern = 0;
    /// <summary>
    /// Used only while Fighting: Normal may start a run, Moving states switch to Firing on arrival,
    /// Returning states switch back to Normal.
    /// </summary>
    public enum BossMachineGunState {
        Normal,
        Firing,
        MovingTop,
        MovingBottom,
        Returning,
        ReturningBottom
    };
    private BossMachineGunState state;

    public GameObject explosion;
    bool exploding = false;

    /// <summary>
    /// Spark trails added by AnimateDamage, each parented to the boss.
    /// </summary>
    List<GameObject> sparksPS = new List<GameObject>();

    // Use this for initialization
    public override void Start () {
        exploding = false;
        audio.Play ();
        gunDirection = gun.transform.rotation;
        origGunDir = gun.transform.rotation;
        shotPattern = new Vector3[3][];
        shotPattern [0] = new Vector3[boss1ShotsPerRun];
        shotPattern [1] = new Vector3[boss1ShotsPerRun];
        shotPattern [2] = new Vector3[boss1ShotsPerRun];
        for (int i = 0; i < boss1ShotsPerRun; i++) {
            // Pattern 0 sweeps a quarter turn. Ignoring the jitter, shot 0 uses 190 degrees for x
            // and 100 for y, about (-0.98, -0.17), mostly left. Shot 4 adds 72 degrees, about
            // (-0.14, -0.99), mostly down. x and y each draw their own jitter.
            float angle = Mathf.PI + Random.Range (-Mathf.PI / 32f, Mathf.PI / 32f) + Mathf.PI / 18f;
            float angle2 = Mathf.PI / 2 + Random.Range (-Mathf.PI / 32f, Mathf.PI / 32f) + Mathf.PI / 18f;
            float x = Mathf.Cos (Mathf.PI / 2f * (i / (float)boss1ShotsPerRun) + angle);
            float y = Mathf.Cos (Mathf.PI / 2f * (i / (float)boss1ShotsPerRun) + angle2);
            shotPattern [0] [i] = new Vector3 (x, y, 0f);
        }
        // Pattern 1, fired from the top station: straight left (-1, ~0) except the last shot
        // (index 4). That shot is turned a further 56.25 degrees to about (-0.56, -0.83),
        // down-left.
        for (int i = 0; i < boss1ShotsPerRun; i++) {
            float x = Mathf.Cos (Mathf.PI);
            float y = Mathf.Sin (Mathf.PI);
            // bottom left up
            if (i >= boss1ShotsPerRun - 1) {
                x = Mathf.Cos (Mathf.PI + Mathf.PI / 2f * 0.625f);
                y = Mathf.Sin (Mathf.PI + Mathf.PI / 2f * 0.625f);
            }
            shotPattern [1] [i] = new Vector3 (x, y, 0f);
        }
        // Pattern 2, fired from the bottom station: the same, but the last shot turns the other
        // way to about (-0.56, 0.83), up-left.
        for (int i = 0; i < boss1ShotsPerRun; i++) {
            float x = Mathf.Cos (Mathf.PI);
            float y = Mathf.Sin (Mathf.PI);
            // top left down
            if (i >= boss1ShotsPerRun - 1) {
                x = Mathf.Cos (Mathf.PI + Mathf.PI / 2f * -0.625f);
                y = Mathf.Sin (Mathf.PI + Mathf.PI / 2f * -0.625f);
            }
            shotPattern [2] [i] = new Vector3 (x, y, 0f);
        }
    }
    
    // Update is called once per frame
    public override void Update () {
        // Behaviour runs first, so a state it sets is acted on by movement in the same frame.
        UpdateBehaviour ();
        UpdateMovement ();
    }

    public override void StopSpawns () {
        // Turns off dream, enemy and powerup spawning and keeps obstacles and platforms, via
        // static flags.
        PlatformControllerScript.spawnDreams = false;
        PlatformControllerScript.spawnEnemies = false;
        PlatformControllerScript.spawnPowerups = false;

        PlatformControllerScript.spawnObstacles = true;
        PlatformControllerScript.spawnPlatforms = true;
    }

    public override void SetBossState (BossController.BossState state) {
        currentState = state;
        // Dying kills both troopers with "tame", which makes them ragdolls without the impulse
        // force.
        if (state == BossController.BossState.Dying) {
            coneTrooper.GetComponent<EnemyMachineGunScript> ().Death("tame");
            coneTrooper2.GetComponent<EnemyMachineGunScript> ().Death("tame");
        }
    }

    public override void AnimateDamage () {
        // When called from hitBoss, bossHits is already at least 1, so emission is turned on. From
        // the second hit, each call sets the rate to 20 and adds one more spark trail.
        particleSystem.Play (); 

        if (bossHits > 0)
            particleSystem.enableEmission = true;

        if (bossHits > 1) {
            particleSystem.emissionRate = 20f;
            var ps2 = Instantiate (sparkTrail, transform.position, Quaternion.identity) as GameObject; 
            ps2.transform.parent = transform; 
            sparksPS.Add(ps2);
        }
    }

    void UpdateBehaviour () {
        // Eases the gun toward gunDirection by 10 times the frame time per frame (about 0.17 at 60
        // fps), in every state, so aim changes turn smoothly.
        gun.transform.rotation = Quaternion.Lerp (gun.transform.rotation, gunDirection, 10f * Time.deltaTime);
        if (currentState == BossController.BossState.Fighting) {
            // A run starts only from Normal and only after the cooldown, so a boss still returning
            // cannot begin one.
            if (!boss1StartArc && boss1TimeLastArc + boss1TimeBetweenArcs < Time.time && state == BossMachineGunState.Normal) {
                boss1StartArc = true;
                // Puts the last shot 0.5 s ahead, so the first shot comes 0.5 + 0.4 = 0.9 s after
                // Firing begins, letting the gun turn first.
                boss1TimeLastShot = Time.time + 0.5f;
                boss1ShotsCurrentRun = 0;

                // Integer Random.Range excludes the max, giving 0, 1 or 2. For 1 and 2, firing
                // waits until UpdateMovement sets Firing.
                pattern = Random.Range(0, 3);
                gunDirection = GetGunDirection(shotPattern[pattern][boss1ShotsCurrentRun]);

                if (pattern == 0) {
                    state = BossMachineGunState.Firing;
                }
                if (pattern == 1) {
                    state = BossMachineGunState.MovingTop;
                }
                if (pattern == 2) {
                    state = BossMachineGunState.MovingBottom;
                }
            }

            if (boss1StartArc && Time.time > boss1TimeLastShot + boss1TimebetweenShots && state == BossMachineGunState.Firing) {

                // Projectiles appear 10 units left of and 0.4 above the boss.
                Vector3 projectileSpawnPos = new Vector3 (transform.position.x - 10, transform.position.y + 0.4f, transform.position.z);

                Vector3 direction = new Vector3 (0, 0, 0);
                direction = shotPattern [pattern] [boss1ShotsCurrentRun];

                // Pre-aims the gun at the next shot; after the final shot it turns back to its
                // start.
                if (boss1ShotsCurrentRun + 1 < shotPattern [pattern].Length) {
                    gunDirection = GetGunDirection(shotPattern[pattern][boss1ShotsCurrentRun + 1]);
                } else {
                    gunDirection = origGunDir;
                }

                // Pooled projectiles are reused, so position, direction and speed are set every
                // time.
                GameObject projectileInstance = ObjectPooler.main.GetBossProjectileInstance ();
                projectileInstance.transform.position = projectileSpawnPos;
                Projectile thisProjectile = projectileInstance.GetComponent<Projectile> ();
                thisProjectile.direction = direction;
                thisProjectile.speed = boss1ProjectileSpeed;

                AudioController.Play3dAudio (AudioController.main.enemyShooting.RandomElement (), coneTrooper.audio, 0.4f);

                boss1TimeLastShot = Time.time;
                boss1ShotsCurrentRun ++;
                // Run finished: start the cooldown and grenade delay, count the run, and choose
                // the way back (0 to Normal, 2 to ReturningBottom, 1 to Returning).
                if (boss1ShotsCurrentRun >= boss1ShotsPerRun) {
                    boss1StartArc = false;
                    boss1TimeLastArc = Time.time;

                    boss1ArcsFired ++; 
                    boss1GrenadeStartTime = Time.time;

                    if (pattern == 0) {
                        state = BossMachineGunState.Normal;
                    } else if (pattern == 2) {
                        state = BossMachineGunState.ReturningBottom;
                    } else {
                        state = BossMachineGunState.Returning;
                    }
                }
            }


            // With 0 hits a grenade follows every run, with 1 hit every second run, with 2 every
            // third. Each waits 2 s after the triggering run ends.
            if (boss1ArcsFired > bossHits && boss1GrenadeStartTime + boss1GrenadeDelayTime < Time.time) {
                coneTrooper2.animation.Play (); 

                boss1Grenade = ObjectPooler.main.GetGrenadeInstance (); 
                // If the pool gives no grenade, none is thrown, but the run count still resets.
                if (boss1Grenade) { 
                    GrenadeScript gs = boss1Grenade.GetComponent<GrenadeScript> (); 
                    gs.bossController = bossController; 
                    gs.bossGO = transform.gameObject; 
                    gs.ResetGrenade ();

                    // Clears leftover pooled motion before applying the leftward push and spin as
                    // velocity changes.
                    boss1Grenade.rigidbody.velocity = Vector3.zero;
                    boss1Grenade.rigidbody.angularVelocity = Vector3.zero;
                    boss1Grenade.rigidbody.AddForce (-2f, 0f, 0f, ForceMode.VelocityChange); 
                    boss1Grenade.rigidbody.AddTorque (0f, 0f, 50f, ForceMode.VelocityChange); 
                    boss1Grenade.transform.position = coneTrooper2.transform.position; 
                } 

                boss1ArcsFired = 0;
            }
        }
    }

    /// <summary>
    /// Turns a shot direction into a gun rotation: roll is fixed at -180, and pitch is tilted 10
    /// degrees then divided by 1.75. Pitch past 180 counts as negative: 300 becomes 310, then 360 -
    /// 310 = 50, 50 / 1.75 ≈ 28.6, giving 331.4. A pitch of 20 gives 30 / 1.75 ≈ 17.1.
    /// </summary>
    private Quaternion GetGunDirection(Vector3 direction) {
        Quaternion returnValue = Quaternion.LookRotation (direction);
        Vector3 rotVec = returnValue.eulerAngles;
        rotVec.z = -180f;
        rotVec.x += 10f;
        if(rotVec.x < 180f) {
            rotVec.x /= 1.75f;
        } else {
            rotVec.x = 360f - rotVec.x;
            rotVec.x /= 1.75f;
            rotVec.x = 360f - rotVec.x;
        }
        returnValue.eulerAngles = rotVec;
        return returnValue;
    }

    void UpdateMovement () {
        // move on x-axis
        transform.Translate (GameController.globalSpeed * Vector3.right * Time.deltaTime);

        // leichte bewegung
        float newX = Mathf.Cos (Time.time * 0.8f * (Mathf.PI));
        // A gentle wobble in every state, on top of keeping pace with GameController.globalSpeed;
        // translations without Space.World use the boss's own axes.
        float newY = Mathf.Sin (Time.time * 1.4f * (Mathf.PI));
        movYTotal += newY * Time.deltaTime;
        transform.Translate (newX * Vector3.right * Time.deltaTime);
        transform.Translate (newY * Vector3.up * Time.deltaTime);

        // Spawning only moves left and down, until within bossPositionOffsetX and
        // bossPositionOffsetY (plus movYTotal) of the controller; spawningDone is set once both
        // axes hold.
        if (currentState == BossController.BossState.Spawing) {
            bool topReached = true;
            if (transform.position.x > bossController.transform.position.x + bossPositionOffsetX) {
                transform.Translate (bossVelocityX * Vector3.left * Time.deltaTime);
                topReached = false;
            } 

            if (transform.position.y > bossController.transform.position.y + bossPositionOffsetY + movYTotal) {
                transform.Translate (bossVelocityY * Vector3.down * Time.deltaTime);
                topReached = false;
            }

            if (topReached) {
                spawningDone = true;
            }
        }

        if (currentState == BossController.BossState.Fighting) {
            // Both axes share one sine, so the sway is diagonal. Multiplying by bossHits keeps it
            // still before the first hit.
            float bossVelocityXTemp = Mathf.Sin (Time.time * 0.5f * Mathf.PI);
            float bossVelocityYTemp = Mathf.Sin (Time.time * 0.5f * Mathf.PI);

            if (bossVelocityXTemp > Mathf.PI) {
                bossVelocityXTemp = -0.5f * bossVelocityXTemp;
            }

            bossVelocityXTemp *= bossHits;
            bossVelocityYTemp *= bossHits;

            transform.Translate (bossVelocityXTemp * Vector3.right * Time.deltaTime);
            transform.Translate (bossVelocityYTemp * Vector3.up * Time.deltaTime); 
            
            // Moving states only move right and down toward their station. An axis already at or
            // past its target is left alone, and Firing begins once both are met.
            if (state == BossMachineGunState.MovingTop) {
                bool topReached = true;
                if (transform.position.x < bossController.transform.position.x + offsetX1) {
                    transform.Translate (moveSpeedOnScreen * Vector3.right * Time.deltaTime);
                    topReached = false;
                } 
                
                if (transform.position.y > bossController.transform.position.y + offsetY1 + movYTotal) {
                    transform.Translate (moveSpeedOnScreen * Vector3.down * Time.deltaTime);
                    topReached = false;
                }
                
                if (topReached) {
                   state = BossMachineGunState.Firing;
                }
            }

            if (state == BossMachineGunState.MovingBottom) {
                bool bottomReached = true;
                if (transform.position.x < bossController.transform.position.x + offsetX2) {
                    transform.Translate (moveSpeedOnScreen * Vector3.right * Time.deltaTime);
                    bottomReached = false;
                } 
                
                if (transform.position.y > bossController.transform.position.y + offsetY2 + movYTotal) {
                    transform.Translate (moveSpeedOnScreen * Vector3.down * Time.deltaTime);
                    bottomReached = false;
                }

                // Above (bossPositionOffsetY + offsetY2) / 2 plus half of movYTotal (14 by
                // default), the boss moves forward in z. Below it, the boss moves back at 1.5
                // times speed until z reaches -3.
                if (transform.position.y > bossController.transform.position.y + (bossPositionOffsetY + offsetY2)/2f + movYTotal / 2f) {
                        transform.Translate (moveSpeedOnScreen * Vector3.forward * Time.deltaTime);
                } else if (transform.position.z > -3f) {
                    transform.Translate (moveSpeedOnScreen * Vector3.back * Time.deltaTime * 1.5f);
                }
                
                if (bottomReached) {
                    state = BossMachineGunState.Firing;
                }
            }

            // Moves left and up until back within bossPositionOffsetX and at bossPositionOffsetY
            // plus movYTotal, then Normal.
            if (state == BossMachineGunState.Returning) {
                bool hasReachedNormal = true;
                if (transform.position.x > bossController.transform.position.x + bossPositionOffsetX) {
                    transform.Translate (-1f * moveSpeedOnScreen * Vector3.right * Time.deltaTime);
                    hasReachedNormal = false;
                } 
                
                if (transform.position.y < bossController.transform.position.y + bossPositionOffsetY + movYTotal) {
                    transform.Translate (-1f * moveSpeedOnScreen * Vector3.down * Time.deltaTime);
                    hasReachedNormal = false;
                }
                
                if (hasReachedNormal) {
                    state = BossMachineGunState.Normal;
                }
            }

            if (state == BossMachineGunState.ReturningBottom) {
                bool hasReachedNormal = true;
                if (transform.position.x > bossController.transform.position.x + bossPositionOffsetX) {
                    transform.Translate (-1f * moveSpeedOnScreen * Vector3.right * Time.deltaTime);
                    hasReachedNormal = false;
                } 
                
                if (transform.position.y < bossController.transform.position.y + bossPositionOffsetY + movYTotal) {
                    transform.Translate (-1f * moveSpeedOnScreen * Vector3.down * Time.deltaTime);
                    hasReachedNormal = false;
                }

                // The reverse depth move: forward while below the same threshold, back toward z -3
                // above it.
                if (transform.position.y < bossController.transform.position.y + (bossPositionOffsetY + offsetY2)/2f + movYTotal / 2f) {
                        transform.Translate (moveSpeedOnScreen * Vector3.forward * Time.deltaTime);

                } else if (transform.position.z > -3f) {
                    transform.Translate (moveSpeedOnScreen * Vector3.back * Time.deltaTime * 1.5f);
                }

                if (hasReachedNormal) {
                    state = BossMachineGunState.Normal;
                }
            }
        }

        // Leaves right at 20 units per second; runningDone is set once more than 50 right of the
        // controller.
        if (currentState == BossController.BossState.Running) {
            transform.Translate (20f * Vector3.right * Time.deltaTime);
            if (transform.position.x > bossController.transform.position.x + 50) {
                runningDone = true;
            }
        }

        // Sinks forward and down until z reaches 20 and spins 30 degrees per second. It also
        // drifts in world space by crashSpeed times (cos + 0.5), from 0.5 rightward to 1.5
        // leftward.
        if (currentState == BossController.BossState.Dying) {
            if (transform.position.z < 20) {
                transform.Translate (crashSpeed * Vector3.forward * Time.deltaTime);
                transform.Translate (crashSpeed * Vector3.down * Time.deltaTime);
            }

            float newCrashX = Mathf.Cos (Mathf.PI / 2f * Time.time);
            float newCrashY = Mathf.Sin (Mathf.PI / 4f * Time.time);
            transform.Translate (crashSpeed * newCrashX * Vector3.left * Time.deltaTime + crashSpeed * 0.5f * Vector3.left * Time.deltaTime, Space.World);
            transform.Translate (crashSpeed * newCrashY * Vector3.up * Time.deltaTime, Space.World);
            transform.Rotate(Vector3.forward * Time.deltaTime * 30f);

            // The explosion spawns once, guarded by exploding, 40 units left of the controller;
            // dyingDone is set at 60.
            if (transform.position.x < bossController.transform.position.x - 40 && exploding == false) {
                exploding = true;
                GameObject myExplosion = Instantiate (explosion, transform.position, Quaternion.identity) as GameObject;
                AudioController.Play3dAudio (AudioController.main.explosionLarge.RandomElement (), myExplosion.GetComponent<AudioSource> (), 0.3f);
                myExplosion.GetComponent<Detonator>().size = 50f;
            }

            if (transform.position.x < bossController.transform.position.x - 60) {
                dyingDone = true;
            }
        }
    }
}
