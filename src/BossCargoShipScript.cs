/*
 * Runs the cargo-ship boss. Each frame, UpdateBehaviour drops pooled crates and barrels on
 * separate randomized timers and, after a random number of drops, fires a homing bomb.
 * UpdateMovement scrolls the ship with the world, adds a wobble and moves it according to each
 * BossController state. Drops happen only while Fighting and while the bomb object is inactive, so
 * the ship pauses during a bomb's flight. BossController polls the spawningDone, runningDone and
 * dyingDone flags set here to advance its state machine.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossCargoShipScript : BossScript
{
	public GameObject coneTrooper1;

	private int boss0CountTillBomb = 5;
	private float boss0BombDropTimer = 2f;
	private float boss0TimeBetweenCrates = 2.5f;
	private float boss0TimeBetweenBarrels = 4f;

	/// <summary>
	/// Drops since the last bomb; the bomb comes once this reaches boss0CountTillBomb plus
	/// boss0CountTillBombOffset.
	/// </summary>
	private int boss0DropCount;
	private int boss0CountTillBombOffset;
	private GameObject boss0BombGO;
	private bool boss0BombCountdown;
	private float boss0BombDropStartTime;
	private GameObject boss0CrateGO;
	private float boss0TimeLastCrate;
	private float boss0CrateTimeOffset;				
	private GameObject boss0BarrelGO;
	/// <summary>
	/// The two most recent barrels; the one from two drops back is reset and deactivated when a new
	/// barrel drops.
	/// </summary>
	private GameObject boss0BarrelLast;
	private GameObject boss0BarrelLastLast;
	private float boss0TimeLastBarrel;
	private float boss0BarrelTimeOffset;

	private bool exploding;
	private List<GameObject> sparksPS = new List<GameObject> ();
	/// <summary>
	/// Sum of the vertical wobble applied so far, so the spawn-height target in UpdateMovement
	/// moves with the wobble.
	/// </summary>
	private float movYTotal;

	public GameObject explosion;

	public override void Start ()
	{
		exploding = false;
		audio.Play ();
		
		coneTrooper1.animation.Play ();
		
		// Fetching and deactivating a bomb gives boss0BombGO a non-null inactive value, which the
		// activeSelf check in UpdateBehaviour reads before any bomb has been fired.
		boss0BombGO = ObjectPooler.main.GetBombInstance ();
		boss0BombGO.SetActive (false);
	}
	
	public override void Update ()
	{
		UpdateBehaviour ();
		UpdateMovement ();
		 
	}
	
	public override void StopSpawns ()
	{
		PlatformControllerScript.spawnDreams = false;
		PlatformControllerScript.spawnEnemies = false;
		PlatformControllerScript.spawnObstacles = false;
		PlatformControllerScript.spawnPlatforms = false;
		PlatformControllerScript.spawnPowerups = false;
	}
	
	public override void SetBossState (BossController.BossState state)
	{
		currentState = state;
		if (state == BossController.BossState.Dying) {
			coneTrooper1.GetComponent<EnemyMachineGunScript> ().Death ("tame");
		}
	}
	
	public override void AnimateDamage ()
	{
		particleSystem.Play ();
		// The first hit turns emission on; from the second hit on, emission rises to 20 and each
		// call adds another spark trail parented to the ship and kept in sparksPS.
		if (bossHits > 0) {
			particleSystem.enableEmission = true;		
		}
		if (bossHits > 1) {		
			particleSystem.emissionRate = 20;
			GameObject tempTrail = Instantiate (sparkTrail, transform.position, Quaternion.identity) as GameObject;
			tempTrail.transform.parent = transform;
			sparksPS.Add (tempTrail);
		}
	}

	private void UpdateBehaviour ()
	{
		// Nothing drops while the bomb object is active, so the cycle waits until the bomb
		// deactivates.
		if (currentState == BossController.BossState.Fighting && !boss0BombGO.activeSelf) {		
			//Crate Behaviour
			if (Time.time > boss0TimeLastCrate + bossSpeedMult * (boss0TimeBetweenCrates + boss0CrateTimeOffset) && 
			    	boss0DropCount < boss0CountTillBomb + boss0CountTillBombOffset && !boss0BombCountdown) {
				// The crate interval is bossSpeedMult times 2.5 s plus a random 0 to 1 s; e.g.
				// bossSpeedMult 1 and offset 0.4 wait 2.9 s.
				boss0CrateGO = ObjectPooler.main.GetCrateInstance ();
				if (boss0CrateGO) {
					boss0CrateGO.rigidbody.isKinematic = false;
					coneTrooper1.animation.Rewind ();
					coneTrooper1.animation.Play ();
					boss0CrateGO.rigidbody.velocity = Vector3.zero;
					// Clears leftover pooled velocity before pushing the crate left at 5 units per
					// second.
					boss0CrateGO.rigidbody.AddForce (-5, 0, 0, ForceMode.VelocityChange);
					boss0CrateGO.transform.position = transform.position;
				}
				boss0TimeLastCrate = Time.time;
				boss0CrateTimeOffset = Random.Range (0f, 1f);
				boss0DropCount++;
			}
			//Barrel Behaviour
			if (Time.time > boss0TimeLastBarrel + bossSpeedMult * (boss0TimeBetweenBarrels + boss0BarrelTimeOffset) && 
			    	boss0DropCount < boss0CountTillBomb + boss0CountTillBombOffset && !boss0BombCountdown && boss0TimeLastCrate + 0.3f < Time.time) {
				//clean up old barrel
				if (boss0BarrelLastLast) {
					// Restores the collider, non-kinematic physics and the Spike tag before
					// deactivating the old barrel.
					boss0BarrelLastLast.collider.enabled = true;
					boss0BarrelLastLast.rigidbody.isKinematic = false;
					boss0BarrelLastLast.tag = "Spike";
					boss0BarrelLastLast.SetActive (false);
				}
				// Barrels wait bossSpeedMult times 4 s plus a random 0 to 1 s, and at least 0.3 s
				// after the last crate.
				boss0BarrelGO = ObjectPooler.main.GetBarrelInstance ();
				if (boss0BarrelGO) {
					coneTrooper1.animation.Rewind ();
					coneTrooper1.animation.Play ();
					boss0BarrelGO.rigidbody.velocity = Vector3.zero;
					boss0BarrelGO.rigidbody.angularVelocity = Vector3.zero;
					boss0BarrelGO.rigidbody.AddForce (-10, 0, 0, ForceMode.VelocityChange);
					boss0BarrelGO.rigidbody.AddTorque (0, 0, 50, ForceMode.VelocityChange);
					boss0BarrelGO.transform.position = transform.position;
				}
				// Shifts the history: the previous barrel becomes the one cleaned up on the next
				// drop.
				if (boss0BarrelLast) {
					boss0BarrelLastLast = boss0BarrelLast;
				}
				boss0BarrelLast = boss0BarrelGO;
				boss0TimeLastBarrel = Time.time;
				boss0BarrelTimeOffset = Random.Range (0f, 1f);
				boss0DropCount++;
			}
			//AmmoBomb Behaviour
			if (boss0DropCount >= boss0CountTillBomb + boss0CountTillBombOffset && !boss0BombCountdown) {
				boss0BombCountdown = true;			
				boss0BombDropStartTime = Time.time;			
			}
			if (boss0BombCountdown && Time.time > boss0BombDropStartTime + boss0BombDropTimer) {
				// The bomb launches boss0BombDropTimer (2 s) after the countdown began.
				boss0BombGO = ObjectPooler.main.GetBombInstance ();
				AudioController.Play2dAudio(AudioController.main.missleLauch.RandomElement(),.5f, false);

				if (boss0BombGO) {				
					BombScript bombScript = boss0BombGO.GetComponent<BombScript> ();
					bombScript.ground = ground;
					bombScript.boss = gameObject;	
					bombScript.bossController = bossController;
					// Resets the pooled bomb's flags and speed before it is placed 4 units below
					// and 4.6 left of the ship and aimed at the player.
					bombScript.SetStartVelocity();
					Vector3 newPos = transform.position;
					newPos.y -= 4;
					newPos.x -= 4.6f;
					boss0BombGO.transform.position = newPos;
					boss0BombGO.transform.rotation = Quaternion.LookRotation (GameController.main.player.transform.position - boss0BombGO.transform.position);
				}
				// Integer Random.Range excludes its max, so the offset is -1, 0 or 1 and the next
				// bomb comes after 4 to 6 drops.
				boss0CountTillBombOffset = Random.Range (-1, 2);
				boss0DropCount = 0;
				boss0BombCountdown = false;
				// Resetting both timers to now spaces the first drops after the bomb by their full
				// intervals.
				boss0TimeLastBarrel = Time.time;
				boss0TimeLastCrate = Time.time;
			}		
		}
	}
	
	private void UpdateMovement ()
	{
		// Moving at globalSpeed keeps the ship level with the scrolling world.
		transform.Translate (GameController.globalSpeed * Vector3.right * Time.deltaTime);
		
		//Local Movement
		float movX = Mathf.Cos (Time.time * 0.4f * Mathf.PI);
		// Slow wobble: the cosine repeats every 5 s horizontally and the sine about every 3.3 s
		// vertically.
		float movY = Mathf.Sin (Time.time * 0.6f * Mathf.PI);
		movYTotal += movY * Time.deltaTime;
		transform.Translate (movX * Vector3.right * Time.deltaTime);
		transform.Translate (movY * Vector3.up * Time.deltaTime);
		
		if (currentState == BossController.BossState.Spawing) {
			bool doneSpawning = true;
			// The ship slides right and down at bossVelocityX and bossVelocityY until it reaches
			// the controller position plus the offsets; spawningDone is set only when both checks
			// pass in the same frame.
			if (transform.position.x < bossController.transform.position.x + bossPositionOffsetX) {
				transform.Translate (bossVelocityX * Vector3.right * Time.deltaTime);
				doneSpawning = false;
			}
			if (transform.position.y > bossController.transform.position.y + bossPositionOffsetY + movYTotal) {
				transform.Translate (bossVelocityY * Vector3.down * Time.deltaTime);
				doneSpawning = false;
			}
			if (doneSpawning)
				spawningDone = true;
		}
		if (currentState == BossController.BossState.Fighting) {
			float movX2 = Mathf.Sin (Time.time * 0.5f * Mathf.PI);
			float movY2 = Mathf.Sin (Time.time * 0.5f * Mathf.PI);

			if (movX2 > Mathf.PI) {
				movX2 *= -0.5f;
			}
			// Extra sway scales with the number of hits, so an unhurt ship has none.
			movX2 *= bossHits;
			movY2 *= bossHits;
			
			transform.Translate (movX2 * Vector3.right * Time.deltaTime);
			transform.Translate (movY2 * Vector3.up * Time.deltaTime);

		}
		if (currentState == BossController.BossState.Running) {
			// Flies off right at 20 units per second; runningDone is set once it is 50 units past
			// the controller.
			transform.Translate (20 * Vector3.right * Time.deltaTime);
			if (transform.position.x > bossController.transform.position.x + 50) {
				runningDone = true;
			}
		}
		if (currentState == BossController.BossState.Dying) {
			// Tumbles while moving away in z up to 60 and sinks once past 40; the exploding flag
			// makes the large explosion happen once below y -25, and dyingDone follows below y
			// -60.
			transform.Rotate (Vector3.right * Time.deltaTime * 15f);
			transform.Rotate (Vector3.back * Time.deltaTime * 30f);
			if (transform.position.z < 60) {
				transform.Translate (Vector3.forward * Time.deltaTime * 10f);
			}
			if (transform.position.z > 40) {
				transform.Translate (Vector3.down * Time.deltaTime * 5f);
			}
			if (transform.position.y < -25 && !exploding) {
				exploding = true;
				GameObject tempDestr = Instantiate (explosion, transform.position, Quaternion.identity) as GameObject;
				AudioController.Play3dAudio (AudioController.main.explosionLarge.RandomElement (), tempDestr.GetComponent<AudioSource>(), .3f);

				tempDestr.GetComponent<Detonator>().size = 50f;
			}
			if (transform.position.y < -60) {
				dyingDone = true;
			}
		}
	}
}
