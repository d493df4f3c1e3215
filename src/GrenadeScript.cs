/*
 * Drives a thrown grenade that flies by physics toward the player and explodes once it reaches or
 * passes the player's x position or falls below y = -15, hurting the player only within a set
 * radius. Once deflected, it turns kinematic and is moved by hand toward the boss, and it explodes
 * and damages the boss on entering an Enemy-tagged trigger. Every explosion plays a sound,
 * deactivates the object and spawns the explosion prefab.
 */
using UnityEngine;

public class GrenadeScript : MonoBehaviour {

	public GameObject explosion;
	public GameObject bossGO;
	public BossController bossController;

	private bool delflecting = false;
	private float deflectVX;
	private float deflectVY;
	private float distanceToTravelX = 0f;
	private float distanceToTravelY = 0f;
	private float deflectTimeStart;
	/// <summary>
	/// Radius within which an explosion near the player counts as a hit.
	/// </summary>
	private float killDistance = 4.5f;
	private float timeForGrenadeToHit = 0.5f;
	private float gravity = 10f;
	private float flashTime = 0.1f;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		// PingPong over 0.1 s, divided by 0.1, sweeps 0 to 1 and back, so the colour flashes white
		// to black about five times a second.
		float lerp = Mathf.PingPong(Time.time, flashTime) / flashTime; 
		this.renderer.material.color = Color.Lerp(Color.white, Color.black, lerp); 

		if (delflecting == false) {
			if (transform.position.x <= GameController.main.player.transform.position.x || transform.position.y < -15) {


				AudioController.Play2dAudio(AudioController.main.explosionSmall.RandomElement(), 0.5f, false);
			
				gameObject.SetActive(false);

				Instantiate(explosion, transform.position, Quaternion.identity);

				// Explosions farther than killDistance from the player still happen but do no
				// damage.
				if (Vector3.Distance(this.transform.position, PlayerControl.main.transform.position) < killDistance) {
					PlayerControl playerControl = GameController.main.player.GetComponent<PlayerControl>();
					playerControl.HitPlayer("Projectile");
				}
			}
		} else {
			// Vertical speed starts at deflectVY and drops by gravity for each second since the
			// deflection.
			float vY = deflectVY - gravity * (Time.time - deflectTimeStart);
			// The horizontal step adds the world's scroll speed to the deflection speed.
			transform.position = new Vector3 (transform.position.x + GameController.globalSpeed * Time.deltaTime + deflectVX * Time.deltaTime, transform.position.y + vY * Time.deltaTime, transform.position.z);
		}

	}

	/// <summary>
	/// Undoes the kinematic, gravity-free state that Deflect sets, so physics drives the grenade
	/// again.
	/// </summary>
	public void ResetGrenade() {
		delflecting = false;

		this.rigidbody.isKinematic = false;
		this.rigidbody.useGravity = true;
		this.collider.enabled = true;
	}

	private void Death() {
		AudioController.Play2dAudio(AudioController.main.explosionSmall.RandomElement(), 0.5f, false);

		gameObject.SetActive(false);
		
		Instantiate(explosion, transform.position, Quaternion.identity);
		
		PlayerControl playerControl = GameController.main.player.GetComponent<PlayerControl>();
		playerControl.HitPlayer("Projectile");
	}

	public void OnTriggerEnter(Collider other){
	
		// Only a deflected grenade can hurt the boss.
		if (delflecting == true && other.tag == "Enemy") {

			AudioController.Play2dAudio(AudioController.main.explosionSmall.RandomElement(), 0.5f, false);
			
			gameObject.SetActive(false);
			
			Instantiate(explosion, transform.position, Quaternion.identity);

			bossController.HitBoss();

		}

	}

	void OnCollisionEnter(Collision collision){
		// The 1 unit per second threshold keeps gentle or resting contacts from playing the bounce
		// sound.
		if (collision.relativeVelocity.magnitude > 1f) {
			AudioController.Play2dAudio(AudioController.main.grenadeBounce.RandomElement(), 1f, false);
		}
	}

	private void Deflect (){

		this.rigidbody.isKinematic = true;
		this.rigidbody.useGravity = false;
		delflecting = true;
		deflectTimeStart = Time.time;

		distanceToTravelY = bossGO.transform.position.y - transform.position.y;
		distanceToTravelX = bossGO.transform.position.x - transform.position.x;
		// Covering the gap in timeForGrenadeToHit seconds: a boss 3 units ahead gives 3 / 0.5 = 6
		// units per second.
		deflectVX = distanceToTravelX / timeForGrenadeToHit;
		deflectVY = distanceToTravelY / timeForGrenadeToHit;

		gravity = (deflectVY * timeForGrenadeToHit - distanceToTravelY) / (0.5f * timeForGrenadeToHit * timeForGrenadeToHit); 


	}


}
