using UnityEngine;

public class SpikeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Once it scrolls off, the spike is restored to its default tag, rotation and position and
		// disabled for reuse.
		if(transform.position.x <= GameController.main.GetTargetXPos() - 45) {
			gameObject.collider.enabled = true;
			gameObject.tag = "Spike";
			gameObject.transform.rotation = Quaternion.identity;
			gameObject.transform.position = new Vector3(0,0,-2);
			gameObject.SetActive(false);
		}
	}
}
