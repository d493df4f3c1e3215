/*
 * Removes a wall's parent object once it falls 45 units behind the target x or below -60, or when
 * an intact wall touches a Pickup. Break detaches the wall into a pushed, falling trigger body and
 * marks it hit.
 */
using UnityEngine;

public class WallScript : MonoBehaviour {

	bool isHit;

	// Use this for initialization
	void Start () {
	}

	void Update () {
	
		if (transform.position.x <= GameController.main.GetTargetXPos() - 45 || transform.position.y < -60)
			Destroy (transform.parent.gameObject);

	}

	void Break (Vector3 hitPoint) {
		transform.parent.parent = null;
		rigidbody.isKinematic = false;
		rigidbody.constraints = 0;
		rigidbody.AddForceAtPosition (new Vector3 (Random.value + 1, Random.value, -Random.value) * 1000f, hitPoint);
		isHit = true;
		rigidbody.useGravity = true;
		collider.isTrigger = true;
		gameObject.tag = "Untagged";
	}

	void OnCollisionStay (Collision collision) {
		if (!isHit && collision.gameObject.tag == "Pickup") {
			Destroy (transform.parent.gameObject);
		}
	}
}
