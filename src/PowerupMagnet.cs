/*
 * Magnet pickup: on contact with the player or sword it starts the player's magnet with a time and
 * force looked up by power index, adds dream spawn entries lasting until the magnet ends, and then
 * flies to a fixed screen point. Activate and Deactivate switch the collider and collected flag
 * together; Deactivate also resets the tag and hides the object.
 */
using UnityEngine;

public class PowerupMagnet : MonoBehaviour {

	public bool collected = false;
	public GameObject antennaPS;
	/// <summary>
	/// Points at the magnet whose Start ran last.
	/// </summary>
	public static PowerupMagnet current;

	void Start () {
		current = this;
	}

	void LateUpdate () {
		if (collected) {


            // Screen point 260 pixels, scaled by screenMatrix.m00, from the left edge and 80% up,
            // 30 units in front of the camera.
            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(260*GameController.screenMatrix.m00, Screen.height*0.8f, 30));
			transform.position = Vector3.Lerp(transform.position, pos, 0.5f * GameController.globalSpeed * Time.deltaTime);
		}
		else {
			if(transform.position.x <= GameController.main.GetTargetXPos()-45) {
				Deactivate();
			}
		}
	}

	void OnTriggerEnter(Collider collision) {
		if (!collected) {
			if (collision.tag == "Player" || collision.tag == "Sword") {
				PlayerControl.main.metricMagnetCount++;
				
				MissionController.main.magnetCollected();
				
				float magTime = GameController.main.GetPowerUpPower ( 2 );
				float magForce = GameController.main.GetPowerUpPower ( 1 );
                float magEnd = Time.time + magTime;

                // Four identical entries, each lasting until magEnd, the moment the magnet runs
                // out.
                PlatformControllerScript.main.biasList.Add ( PlatformControllerScript.main.GetSimpleDreamSpawn ( 0, magEnd, 5 ) );
                PlatformControllerScript.main.biasList.Add ( PlatformControllerScript.main.GetSimpleDreamSpawn ( 0, magEnd, 5 ) );
                PlatformControllerScript.main.biasList.Add ( PlatformControllerScript.main.GetSimpleDreamSpawn ( 0, magEnd, 5 ) );
                PlatformControllerScript.main.biasList.Add ( PlatformControllerScript.main.GetSimpleDreamSpawn ( 0, magEnd, 5 ) );

    			AudioController.Play2dAudio(AudioController.main.pickupMagnetTouch.RandomElement(), 1.0f);

				PlayerControl.main.ActivateMagnet(magForce, magTime);
				AchievementController.main.AddMagnet();
                Activate();
			}
		}
	}

	public void Activate() {
		if (antennaPS) {
			antennaPS.gameObject.SetActive ( false );
		}
		// With the collider off and collected true, no further trigger pickups happen and
		// LateUpdate only moves the pickup toward the screen point.
		collider.enabled = false;
		collected = true;
	}

	public void Deactivate() {
		antennaPS.gameObject.SetActive ( true );
		collider.enabled = true;
		collected = false;
		tag = "Pickup";
		gameObject.SetActive(false);
	}
}
