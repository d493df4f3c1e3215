/*
 * Drives a collectible dream pickup that spins, can be pulled toward the player or credited at
 * once, and then shrinks and bursts before hiding itself. Update finds the player with a small
 * overlap sphere; that path and MoveToBank both credit dreams, report to missions unless flagged
 * out, and start Deactivate. The static timeLastPickUp and pitch are shared by all pickups, so
 * quick pickups in a row climb through the pickup sounds.
 */
using UnityEngine;
using System.Collections;

public class PickupDream : MonoBehaviour {
	
	public bool largeDream;
	public Renderer meshRenderer;
	public Light pLight;
	public Transform spin;
	public int pickupAmount = 1;
	public float speed = 100.0f;
	public Vector3 rotation = new Vector3(0,1,0);
	
	bool deactivate = false;
	/// <summary>
	/// Start also stamps this, so a pickup within 0.3 s of any pickup starting counts as part of a
	/// chain.
	/// </summary>
	static float timeLastPickUp = -1;
	bool movingToPlayer;
	bool movingToBar;
	bool notForMission;
	static int pitch = 1;

	void Start () {
		// Random.Range with int arguments gives a whole number from -180 to 179, which times speed
		// and the axis gives each pickup its own starting angle.
		spin.rotation = Quaternion.Euler(spin.rotation.eulerAngles + rotation * Random.Range(-180,180) * speed);
		
		timeLastPickUp = Time.time;
	}

	void Update () {
		
		spin.rotation = Quaternion.Euler(spin.rotation.eulerAngles + rotation * speed * Time.deltaTime);

		if (!deactivate) {
			// Once 45 units behind the target x position the pickup counts as passed and is
			// hidden.
			if (transform.position.x <= GameController.main.GetTargetXPos()-45 && !deactivate) {
				StartCoroutine(Deactivate());
			}
			
			// The bit shift turns the Player layer number into a mask, so only that layer is
			// tested within radius 0.7.
			if (Physics.CheckSphere(transform.position, 0.7f, 1 << LayerMask.NameToLayer("Player")) && !movingToBar) {
				movingToPlayer = false;
				PlaySound();
				GameController.main.playerControl.AddDreams (pickupAmount);
				if (!notForMission) MissionController.main.CoinCollected(largeDream);
				StartCoroutine(Deactivate());
			}

			if(movingToPlayer)
			{
				// Moves at the global speed toward a point 2 units above the player, then eases a
				// further 4 × deltaTime of the way toward the player's own position, so it closes
				// in even when the player moves fast.
				transform.position = Vector3.MoveTowards(transform.position, GameController.main.player.transform.position + Vector3.up * 2, GameController.globalSpeed * Time.deltaTime) ;
				transform.position = Vector3.Lerp(transform.position, GameController.main.player.transform.position, 4 * Time.deltaTime) ;
			}
		}
	}

	public void MoveToPlayer(bool doNotCountTowardsMission = false)
	{
		movingToPlayer = true;
		notForMission = doNotCountTowardsMission;
	}
	
	public void MoveToBank(bool doNotCountTowardsMission = false){
		PlaySound();
		GameController.main.playerControl.AddDreams (pickupAmount);
		if (!doNotCountTowardsMission) MissionController.main.CoinCollected(largeDream);
		StartCoroutine(Deactivate());
	}

	void PlaySound() {

		// Within 0.3 s of the last pickup the step rises, capped at 6; otherwise the chain
		// restarts. Pickups at 0.0, 0.2 and 0.4 s after a pause give steps 1, 2 and 3.
		if (timeLastPickUp + 0.3f > Time.time) {
			if(pitch < 6) {
				pitch++;
			}
		} else {
			pitch = 1;
		}
		timeLastPickUp = Time.time;

		if (pitch == 1) {
			AudioController.Play2dAudio(AudioController.main.pickupDream[0], 0.2f);
		}
		else if (pitch == 2) {
			AudioController.Play2dAudio(AudioController.main.pickupDream2[0], 0.2f);
		}
		else if (pitch == 3) {
			AudioController.Play2dAudio(AudioController.main.pickupDream3[0], 0.2f);
		}
		else if (pitch == 4) {
			AudioController.Play2dAudio(AudioController.main.pickupDream4[0], 0.2f);
		}
		else if (pitch == 5) {
			AudioController.Play2dAudio(AudioController.main.pickupDream5[0], 0.2f);
		}
		else if (pitch == 6) {
			AudioController.Play2dAudio(AudioController.main.pickupDream6[0], 0.2f);
		}
		else if (pitch == 7) {
			AudioController.Play2dAudio(AudioController.main.pickupDream7[0], 0.2f);
		}
		else if (pitch == 8) {
			AudioController.Play2dAudio(AudioController.main.pickupDream8[0], 0.2f);
		}
		else if (pitch == 9) {
			AudioController.Play2dAudio(AudioController.main.pickupDream9[0], 0.2f);
		}
		else if (pitch == 10) {
			AudioController.Play2dAudio(AudioController.main.pickupDream10[0], 0.2f);
		}
	}
	
	public IEnumerator Deactivate() {
		deactivate = true;
		movingToPlayer = false;
		movingToBar = false;
		notForMission = false;
		float waitTime = Time.time + 0.5f;
		
		// Saved so the final lines can return the particle system to its starting settings once
		// the burst is over.
		float savedEmissionRate = particleSystem.emissionRate;
		float savedStartSpeed = particleSystem.startSpeed;
		float savedStartSize =	particleSystem.startSize;
		Vector3 scale = transform.localScale;
		
		particleSystem.emissionRate = 10.0f;
		particleSystem.startSpeed = 2.0f;
		particleSystem.startSize += 1.0f;
		
		// For 0.5 s the scale lerps toward zero, and emission is cut for the last 0.25 s so the
		// burst thins out.
		while(waitTime > Time.time) {
			transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, 20 * Time.deltaTime);
			if(waitTime - 0.25f < Time.time)
			{
				particleSystem.emissionRate = 0.0f;
			}
			yield return new WaitForEndOfFrame();
		}
		
		// The extra wait lets particles already emitted finish before the object is hidden and
		// reset.
		yield return new WaitForSeconds(2);
		
		particleSystem.emissionRate = savedEmissionRate;
		particleSystem.startSpeed = savedStartSpeed;
		particleSystem.startSize = savedStartSize;
		transform.localScale = scale;
		deactivate = false;
		gameObject.SetActive(false);
	}
}
