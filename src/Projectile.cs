/*
 * Moves a pooled projectile along direction at speed. It is retired through Death when it falls
 * behind the target x, dips below y -1 inside a z band, or hits the player. After Redirect it
 * kills the first enemy it enters.
 */
using System.Collections;
using UnityEngine;

public class Projectile : MonoBehaviour {

	public GameObject explosion;
    public float speed;
	public Vector3 direction;
	bool death;
	bool redirected;
	string origTag;
	// Use this for initialization
	void Awake () {
		// Kept so Death can restore the tag that Redirect replaces.
		origTag = tag;
	}
	
	// Update is called once per frame
	void Update () {
		// Normalizing means speed alone sets the distance per second.
		transform.Translate (direction.normalized * speed * Time.deltaTime);
		if(transform.position.x <= GameController.main.GetTargetXPos() - 45 || (transform.position.y < -1 && transform.position.z > -3.8f && transform.position.z < -0.5f))
			StartCoroutine(Death ());
	}
	
	void OnTriggerEnter (Collider c) {
		if (c.transform.root.tag == "Enemy" && redirected) {
			c.transform.root.SendMessage ("PositionDeath", transform.position, SendMessageOptions.DontRequireReceiver);
			AchievementController.main.AddReflect ();
			StartCoroutine (Death ());
		}
    }

	void OnCollisionEnter (Collision c) {
		if (c.transform.root.tag == "Player")
			StartCoroutine (Death ());
	}
    
	public void Redirect (Vector3 redirection, float newSpeed = 50) {
		if (!redirected) {
			redirected = true;
			speed = newSpeed;
			direction = redirection;
			tag = "Dead";
		}
	}
	
	/// <summary>
	/// The death flag stops repeated hits from spawning extra explosions; after 0.01 s the state
	/// resets and the object is switched off for reuse.
	/// </summary>
	public IEnumerator Death () {
		if (!death) {
			death = true;
			GameObject go = Instantiate (explosion, transform.position, Quaternion.identity) as GameObject;
			go.GetComponent<AudioSource>().volume = GameController.main.soundVolume;
			yield return new WaitForSeconds (0.01f);
			
			death = false;
			redirected = false;
			collider.enabled = true;
			collider.isTrigger = false;
			tag = origTag;
			gameObject.SetActive (false);
		}
	}
}
