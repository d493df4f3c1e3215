/*
 * Makes a thrown object kinematic once its collider is off and plays a sound on impacts faster
 * than 1 unit per second.
 */
using UnityEngine;

public class ThrowableScript : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		if (!collider.enabled && !rigidbody.isKinematic)
		{
			rigidbody.isKinematic = true;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.relativeVelocity.magnitude > 1)
		{
		    AudioController.Play2dAudio(AudioController.main.barrelCollision.RandomElement(), 0.2f);
		}
	}
}
