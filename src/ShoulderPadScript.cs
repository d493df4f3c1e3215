/*
 * Destroys this object once it trails 45 units behind the target x or drops below -60; Detatch
 * frees it into an unparented physics body that never hits the player.
 */
using UnityEngine;

public class ShoulderPadScript : MonoBehaviour {

	public Renderer mainRenderer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x <= GameController.main.GetTargetXPos()-45f || transform.position.y < -60f) {
			Destroy(transform.gameObject);
		}
	}

	public void Detatch() {
		collider.isTrigger = false;
		rigidbody.isKinematic = false;
		transform.parent = null;
		particleSystem.enableEmission = false;

		Physics.IgnoreCollision(collider, GameController.main.player.collider);
		// Force x runs 1000 to 2000, y 0 to 500 and z -500 to 0, applied one unit right of center
		// so the body also spins.
		rigidbody.AddForceAtPosition(new Vector3((Random.value+1f)*2,Random.value,-Random.value)*500f,transform.position-Vector3.left);
	
	}
}
