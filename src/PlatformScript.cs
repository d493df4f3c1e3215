/*
 * Thin platforms turn their collider off while the player is below them, so the player can pass up
 * through. Any platform deactivates itself once it drifts outside 85 behind to 120 ahead of the
 * target x, or rises above y 42.
 */
using UnityEngine;

public class PlatformScript : MonoBehaviour {

  public bool thinPlatform = true;

	// Update is called once per frame
	void Update () {
    if (thinPlatform) {
      if (GameController.main.player.transform.position.y < transform.position.y) {
        if (collider.enabled)
          collider.enabled = false;
      } else {
        if (!collider.enabled)
          collider.enabled = true;
      }
    }
    if (transform.position.x <= GameController.main.GetTargetXPos() - 85 ||
        transform.position.x > GameController.main.GetTargetXPos() + 120 ||
        transform.position.y > 42) {
      gameObject.SetActive(false);
    }
	}
}
