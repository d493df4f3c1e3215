/*
 * Pulses the renderer's alpha: start climbs at speed, and PingPong turns each 0-to-2 stretch into
 * a fade from 0 to 1 and back, followed by a wait of delay seconds.
 */
using UnityEngine;

public class BlinkingAlpha : MonoBehaviour {


	public float start = 0;
	public float delay = 0;
	float delayTime = 0;

	public bool randomeStart = true;

	public float speed = 1.0f;

	void Start(){

		if(randomeStart) start = Random.value;

		delayTime = Time.time;
	}
	
	
	void Update () {

		if(delayTime <= Time.time) start+= Time.deltaTime * speed;
		if(start > 2.0f){
			delayTime = Time.time + delay;
			start = 0;
		}
		Color c = renderer.material.color;
		c.a = Mathf.PingPong( start, 1 );
		renderer.material.color = c;
	}
}
