/*
 * Schedules and sequences boss fights as a state machine. Waiting lasts until a randomized
 * activation time, Spawing until the boss reports spawningDone, and Fighting until three hits, the
 * player's death or the fight timer. Dying or Running then lasts until the boss reports it is
 * done, and the cycle returns to Waiting. ChangeGameState performs each transition and pushes the
 * new state to the boss's BossScript. SpawnBoss and RemoveBoss fetch and retire the pooled boss
 * and switch the platform spawners off and on.
 */
using UnityEngine;

public class BossController : MonoBehaviour
{
	public enum BossState
	{
		Waiting,
		Fighting,
		Spawing,
		Dying,
		Running
	}

	public static BossController main;
	public static bool spawnBoss;
	public GameObject ground;
	private GameObject bossGO;
	
	/// <summary>
	/// Per-boss settings indexed by nextBoss; Start overwrites them, so each holds totalBoss
	/// entries.
	/// </summary>
	public int[] timeToActivate;
	public int[] timeActivationRange;
	public int[] bossTimer;
	public int[] bossValue;
	
	public static int totalBoss = 2;
	public int nextBoss;

	public bool bossDebug;

	public BossState currentState;
	private float fightStartTime;
	/// <summary>
	/// Counted by HitBoss and reset on entering Waiting; three hits end the fight.
	/// </summary>
	private int bossHits;
	
	private float activationTime;
	
	private BossScript bossScript;
	
	void Awake(){
		main = this;
		spawnBoss = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		if (bossDebug) {
			timeToActivate = new int[] {2, 2};
			timeActivationRange = new int[] {2, 2};
			bossTimer = new int[] {120, 120};
		} else {
			timeToActivate = new int[] {160, 160};
			timeActivationRange = new int[] {40, 40};
			bossTimer = new int[] {280, 280};
		}
		bossValue = new int[] {100, 100};
		if (!bossDebug) {
			// With bossDebug on, nextBoss keeps its inspector value so one boss can be tested.
			nextBoss = Random.Range (0, totalBoss);
		}

		// Example: timeToActivate 160 and range 40 schedule the boss between 140 and 180 s from
		// now.
		activationTime = Time.time + timeToActivate [nextBoss] + Random.Range (-.5f * timeActivationRange [nextBoss], .5f * timeActivationRange [nextBoss]);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Key B spawns a random boss directly, without going through ChangeGameState.
		if (Input.GetKeyDown (KeyCode.B) && currentState != BossState.Fighting) {
			SpawnBoss (Random.Range (0, totalBoss));
		}
		switch (currentState) {
		case BossState.Waiting:
			// Spawning waits while an area transition is under way.
			if (Time.time > activationTime && !AreaController.transitioning) {
				ChangeGameState (BossState.Spawing);		
			}
			break;
		case BossState.Spawing:		
			if (bossGO.GetComponent<BossScript> ().spawningDone) {
				ChangeGameState (BossState.Fighting);
			}
			break;
		case BossState.Fighting:
			//Fight state			
			if (PlayerControl.main.isDead) {
				ChangeGameState (BossState.Running);
			}
			if (Time.time > fightStartTime + bossTimer [nextBoss]) {
				ChangeGameState (BossState.Running);
			}
			// Three hits award dreams worth bossValue through the boss's coroutine, run on this
			// controller, and count a boss kill.
			if (bossHits >= 3) {
				StartCoroutine (bossGO.GetComponent<BossScript> ().SpawnDreams (bossValue [nextBoss]));
				ChangeGameState (BossState.Dying);
				PlayerControl.main.metricBossKills++;
			}
			break;
		case BossState.Dying:
			if (bossGO.GetComponent<BossScript> ().dyingDone) {
				ChangeGameState (BossState.Waiting);
				RemoveBoss ();		
			}		
			break;
		case BossState.Running:
			if (bossGO.GetComponent<BossScript> ().runningDone) {
				ChangeGameState (BossState.Waiting);
				RemoveBoss ();		
			}		
			break;
		}
	}
	
	public void SpawnBoss (int boss)
	{
		// Make a game object
		switch (boss) {
		case 0:
			bossGO = ObjectPooler.main.GetBossInstance (boss);
			if (bossGO) {
				// Boss 0 appears 10 left of and 60 above the controller, boss 1 50 right and 30
				// above; both then slide into place during Spawing.
				bossGO.transform.position = new Vector3 (transform.position.x - 10f, transform.position.y + 60f, bossGO.transform.position.z);
			}
			break;
		case 1:
			bossGO = ObjectPooler.main.GetBossInstance (boss);
			if (bossGO) {
				bossGO.transform.position = new Vector3 (transform.position.x + 50f, transform.position.y + 30f, bossGO.transform.position.z);
			}
			break;
		default:
			Debug.Log ("Improper Boss index");
			break;
		}
		
		// Wires the boss to this controller and ground so its bombs can report hits back through
		// HitBoss.
		bossScript = bossGO.GetComponent<BossScript> ();
		bossScript.SetBossState (BossState.Spawing);
		bossScript.bossController = this;
		bossScript.ground = ground;
		
		if (!AreaController.transitioning) {
			StopSpawns ();
		}
	}
	
	public void StopSpawns ()
	{
		bossScript.StopSpawns ();
	}

	public void HitBoss(){		
		bossHits++;
		bossGO.GetComponent<BossScript>().hitBoss();
	}
	
	private void RemoveBoss ()
	{
		spawnBoss = false;

		// Clean up
		bossGO.collider.enabled = true;
		bossGO.tag = "Enemy";
		bossGO.SetActive (false);
		 
		// Start next wave timer
		ChangeGameState (BossState.Waiting);
		StartSpawns ();
	}
	
	private void StartSpawns ()
	{
		// Spawners stay off during an area transition.
		if (!AreaController.transitioning) {
			PlatformControllerScript.spawnDreams = true;
			PlatformControllerScript.spawnEnemies = true;
			PlatformControllerScript.spawnObstacles = true;
			PlatformControllerScript.spawnPlatforms = true;
			PlatformControllerScript.spawnPowerups = true;
		}
	}
	
	private void ChangeGameState (BossState newState)
	{
		switch (newState) {
		case BossState.Waiting:			
			bossHits = 0;
			if (!bossDebug) {
				nextBoss = Random.Range (0, totalBoss);
			}
			activationTime = Time.time + timeToActivate [nextBoss] + Random.Range (-.5f * timeActivationRange [nextBoss], .5f * timeActivationRange [nextBoss]);
			currentState = BossState.Waiting;
			break;
		case BossState.Spawing:
			// spawnBoss is a public static flag that RemoveBoss clears again.
			spawnBoss = true;
			SpawnBoss (nextBoss);
			currentState = BossState.Spawing;
			bossGO.GetComponent<BossScript> ().SetBossState (currentState);
			break;
		case BossState.Fighting:
			// fightStartTime bounds the fight: after bossTimer seconds (280 unless debugging) the
			// boss runs.
			fightStartTime = Time.time;
			currentState = BossState.Fighting;
			bossGO.GetComponent<BossScript> ().SetBossState (currentState);
			break;
		case BossState.Dying:
			currentState = BossState.Dying;
			bossGO.GetComponent<BossScript> ().SetBossState (currentState);
			break;
		case BossState.Running:
			currentState = BossState.Running;
			bossGO.GetComponent<BossScript> ().SetBossState (currentState);
			break;
		}
	}
}
