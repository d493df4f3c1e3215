/*
 * Rocket-boots pickup: touching the player or the sword applies a dash, records the pickup for
 * achievements and missions, plays sounds and hides the object. Overlapping another pickup, enemy
 * or spike pushes it sideways away.
 */
using UnityEngine;

public class PowerupDash : MonoBehaviour {

    public AudioSource pickupSource;
    public float speedBoost = 2;

	void Update () {	
		if(transform.position.x <= GameController.main.GetTargetXPos()-45){
			gameObject.SetActive(false);
		}
	}

    void OnTriggerEnter( Collider collision ) {
        if (collision.tag == "Player" || collision.tag == "Sword") {
            // x is the power looked up for index 3 and y is speedBoost.
            Vector2 boost = new Vector2(GameController.main.GetPowerUpPower(3), speedBoost);
            GameController.main.playerControl.Dash(boost);
            AchievementController.main.AddRocketBoots();
            MissionController.main.RocketCollected();
            AudioController.Play2dAudio(AudioController.main.pickupDashTouch.RandomElement(), 0.1f);

			// Played at a point, as this object is deactivated just below.
			AudioController.Play3dAudio(audio.clip, transform.position);

            gameObject.SetActive(false);
        }
        else if (collision.tag == "Pickup" || collision.tag == "Enemy" || collision.tag == "Spike") {
            // Left of the other collider it moves 2 units further left, otherwise 2 right, plus
            // 0.5 up, in its own local axes.
            if (transform.position.x - collision.transform.position.x < 0) {
                transform.Translate( new Vector3( -2, 0.5f, 0 ) );
            } else {
                transform.Translate( new Vector3( 2, 0.5f, 0 ) );
            }
        }
    }
}
