/*
 * Fades a renderer in and out on a loop. start climbs by speed per second, and alpha is its
 * ping-pong within 0 to maxAlpha. After a full cycle it waits delay seconds at zero alpha and
 * jumps to a random spot within the bounds. For example, maxAlpha 1 and speed 1 give one second in
 * and one second out.
 */
using UnityEngine;

public class TrooperMaskBackground : MonoBehaviour
{
	
	public float start;
    public float delay;
	public bool randomStart = true;
    public float maxAlpha = 1f;
    public float speed = 1f;

    public float leftBound = -100;
    public float rightBound = 100;

    public float bottomBound = -100;
    public float topBound = 100;

    public int renderQueue = 2900;

	private float delayTime;
	
	void Start ()
	{

        // A value of 0 keeps the material's own queue.
        if(renderQueue != 0)
            renderer.material.renderQueue = renderQueue;

		if(randomStart)
		{
			start =  Random.value;
		}
		
		delayTime = Time.time;
	}
	
	void Update ()
	{
		if(delayTime <= Time.time)
		{
			start += Time.deltaTime*speed;
		}
		
		if(start > 2 * maxAlpha)
		{
			delayTime = Time.time + delay;
			start = 0;
            transform.localPosition = new Vector3(Random.Range(leftBound, rightBound),Random.Range(bottomBound, topBound), transform.localPosition.z);
        }
		Color color = renderer.material.color;
        color.a = Mathf.PingPong(start, maxAlpha);
		renderer.material.color = color;
		
	}
}
