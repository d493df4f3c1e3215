/*
 * Armor pickup: touching the player or sword starts the flame effect for powerupTime seconds,
 * reports to missions, plays a sound and hides the object.
 */
using UnityEngine;

public class PowerupFlame : MonoBehaviour {

	public float powerupTime = 20;
    float nudgeEndTime = 0;

    public void OnEnable() {
        // Nudging away from overlaps is allowed only for 0.5 s after each enable, so a pickup
        // spawned inside another object moves out but later overlaps are left alone.
        nudgeEndTime = Time.time + 0.5f;
    }

	void Update () {	
		if(transform.position.x <= GameController.main.GetTargetXPos()-45) {
			gameObject.SetActive(false);
		}
	}

    void OnTriggerEnter(Collider collision) {
        if (collision.tag == "Player" || collision.tag == "Sword") {
            GameController.main.playerControl.Flame(powerupTime);
            MissionController.main.ArmorCollected();
            AudioController.Play2dAudio(AudioController.main.pickupFlameTouch.RandomElement(), 0.5f);

            gameObject.SetActive(false);
        }
        else if ( nudgeEndTime > Time.time ) {
            if (collision.tag == "Pickup" || collision.tag == "Enemy" || collision.tag == "Spike") {
                if (transform.position.x - collision.transform.position.x < 0) {
                    transform.Translate( new Vector3( -2, 0.5f, 0 ) );
                }
                else {
                    transform.Translate( new Vector3( 2, 0.5f, 0 ) );
                }
            }
        }
    }
}
