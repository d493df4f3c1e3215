/*
 * Drives a homing bomb fired by the boss. While moving, it speeds up toward a point two units
 * above the player, and reaching the player's x position hurts the player through Death. Deflect
 * switches it to a spinning return flight timed to reach the boss in one second. While deflecting,
 * touching an Enemy-tagged collider explodes it and reports a hit to bossController.
 * SetStartVelocity must be called after taking the bomb from the pool, because it restores the
 * moving state and the starting speed.
 */
using UnityEngine;

public class BombScript : MonoBehaviour
{
	public GameObject ground;
	public GameObject boss;
	private bool deflecting;
	public BossController bossController;
	/// <summary>
	/// moving starts true so a fresh bomb homes at once; Deflect and SetStartVelocity leave exactly
	/// one of moving and deflecting set.
	/// </summary>
	private bool moving = true;
	
	private float heightTotravel;
	private float distanceToTravel;
	private float deflectVX;
	private float deflectVY;
	
	private float bombSpeed = 10;
	private float acceleration = 10;

	private float playerOffset = 2;
	/// <summary>
	/// Seconds the deflected flight takes to close the gap to the boss; the distances in Deflect
	/// are divided by it, so zero would give infinite velocities.
	/// </summary>
	private float timeForBombToHit = 1f;
	
	public GameObject explosion;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (moving) {
			bombSpeed += acceleration * Time.deltaTime;
			// Speed grows by 10 per second but is capped three above the world scroll speed, e.g.
			// globalSpeed 12 caps it at 15.
			if (bombSpeed > GameController.globalSpeed + 3) {
				bombSpeed = GameController.globalSpeed + 3;
			}
			float YState = 0;
			// Each axis only picks a direction (+1, 0 or -1) and moves at bombSpeed, so the bomb
			// flies diagonally rather than straight along the line to its target.
			if (GameController.main.player.transform.position.y + playerOffset > transform.position.y) {
				YState = 1;
			} else if (GameController.main.player.transform.position.y + playerOffset == transform.position.y) {
				YState = 0;
			} else {
				YState = -1;
			}
			
			float XState = 0;
			if (GameController.main.player.transform.position.x < transform.position.x) {
				XState = 1;
			} else if (GameController.main.player.transform.position.x == transform.position.x) {
				XState = 0;
			} else {
				XState = -1;
			}
			
			float newY = transform.position.y + Time.deltaTime * YState * bombSpeed;
			// XState is 1 when the player is to the left, and subtracting it moves the bomb left
			// toward the player.
			float newX = transform.position.x - Time.deltaTime * XState * bombSpeed;
			
			//clamping on the ground
			if (newY < transform.collider.bounds.size.y + ground.transform.collider.bounds.size.y + ground.transform.position.y) {
				// Keeps the bomb at least its own collider height plus the ground's height above
				// the ground's position.
				newY = transform.collider.bounds.size.y + ground.transform.collider.bounds.size.y + ground.transform.position.y;
			}
			transform.position = new Vector3(newX, newY, transform.position.z);
			transform.rotation = Quaternion.Slerp(transform.rotation, 
			                                      Quaternion.LookRotation((GameController.main.player.transform.position + new Vector3(0, playerOffset, 0))- transform.position)
			                                      , Time.deltaTime * 50);
			
			//Manual Death check
			if(transform.position.x <= GameController.main.player.transform.position.x){
				// Passing the player's x counts as a hit even without a collision; this check
				// stops once Deflect clears moving.
				Death();
			}
		}
		if (deflecting) {
			transform.Rotate(Vector3.right, Time.deltaTime * 600);
			transform.Rotate(Vector3.up, Time.deltaTime * 300);
			
			// Besides its own velocity, the deflected bomb adds globalSpeed each frame, the same
			// rightward drift the cargo ship applies to itself, so deflectVX and deflectVY act
			// relative to the scrolling boss.
			transform.position = new Vector3(
				transform.position.x + GameController.globalSpeed * Time.deltaTime + deflectVX * Time.deltaTime, 
				transform.position.y + deflectVY * Time.deltaTime, 
				transform.position.z);
		}
	}
	public void OnTriggerEnter(Collider other){
		if(deflecting && other.tag == "Enemy"){
			//deal damage
			AudioController.Play2dAudio(AudioController.main.explosionSmall.RandomElement(),.5f, false);

			gameObject.SetActive(false);
			Instantiate(explosion, transform.position, Quaternion.identity);
			bossController.HitBoss();
		}
	}
	
	public void Death ()
	{
		AudioController.Play2dAudio(AudioController.main.explosionSmall.RandomElement(),.5f, false);
		
		gameObject.SetActive (false);
		Instantiate(explosion, transform.position, Quaternion.identity);
		
		PlayerControl player = GameController.main.player.GetComponent<PlayerControl> ();
		player.HitPlayer ("Projectile");
	}
	public void SetStartVelocity(){
		moving = true;
		deflecting = false;
		bombSpeed = 10f;
	}
	
	public void Deflect(){
		if (!deflecting && moving) {
			deflecting = true;
			moving = false;
			// Example: a boss 8 units right and 3 above gives deflectVX 8 and deflectVY 3 per
			// second with timeForBombToHit 1; calls made while already deflecting are ignored.
			heightTotravel = boss.transform.position.y - transform.position.y;		
			distanceToTravel = boss.transform.position.x - transform.position.x;
			deflectVX = distanceToTravel / timeForBombToHit;
			deflectVY = heightTotravel / timeForBombToHit;		
		}
	}
}
