/*
 * Scrolls the object along x each frame at a speed scaled by GameController.globalSpeed, and wraps
 * it from one edge of the leftX..RightX band to the other. Each wrap calls JuggleObjects on the
 * required LevelSwitchScript, which Awake caches, so the object's level objects are re-rolled
 * every time it reappears. Start can set the render queue and a random starting x inside the band.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(LevelSwitchScript))]
public class LevelMovingObject : MonoBehaviour
{
	LevelSwitchScript levelSwitchScript;
	public float moveSpeed = 10;
	public float speedBoost = 1.2f;
	public bool subGlobalSpeed = true;
	public float minMoveSpeed;
	public bool decay;
	public float leftX = -45f;
	public float RightX = 45f;
	public float randomDist;
	public int renderQueue=2900;
	public bool randomPos;
	void Awake() 
	{
		levelSwitchScript =  GetComponent<LevelSwitchScript> ();
	}
	void Start () 
	{
		if(renderQueue != 0)
			renderer.material.renderQueue = renderQueue;
		if (randomPos)
		{
			transform.localPosition = new Vector3 (UnityEngine.Random.Range (leftX, RightX), transform.localPosition.y, transform.localPosition.z);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(GameController.globalSpeed > 0 || minMoveSpeed != 0)
		{
			if(transform.localPosition.x > RightX)
			{
				// Past the right edge it reappears at leftX plus a random 0..randomDist, because
				// subtracting a value from -randomDist to 0 adds it.
				transform.localPosition = new Vector3(leftX - UnityEngine.Random.Range(-randomDist, 0), transform.localPosition.y, transform.localPosition.z);
				levelSwitchScript.JuggleObjects();
			}
			if(transform.localPosition.x < leftX)
			{
				transform.localPosition = new Vector3 (RightX - UnityEngine.Random.Range (0, randomDist), transform.localPosition.y, transform.localPosition.z);
				levelSwitchScript.JuggleObjects();
			}
			float speed;
			if(moveSpeed >= 0)
			{
				if(!decay)
				{
					// Example: moveSpeed 10, globalSpeed equal to startSpeed and speedBoost 1.2
					// give 12; minMoveSpeed only sets a floor here.
					speed = Mathf.Clamp(moveSpeed * (GameController.globalSpeed / GameController.main.startSpeed) * speedBoost, minMoveSpeed, Mathf.Infinity);
				}else
				{
					// With decay the scaled term is mirrored around moveSpeed: the same numbers
					// give 20 - 12 = 8, which is then capped from above at minMoveSpeed, so speed
					// falls as globalSpeed rises.
					speed = Mathf.Clamp(moveSpeed*2f - moveSpeed * (GameController.globalSpeed / GameController.main.startSpeed) * speedBoost, Mathf.NegativeInfinity, minMoveSpeed);
				}
			}else{
				if(!decay)
				{
					speed = Mathf.Clamp(moveSpeed * (GameController.globalSpeed / GameController.main.startSpeed) * speedBoost, Mathf.NegativeInfinity, minMoveSpeed);
				}else
				{
					speed = Mathf.Clamp(moveSpeed*2f - moveSpeed * (GameController.globalSpeed / GameController.main.startSpeed) * speedBoost, minMoveSpeed, Mathf.Infinity);
				}
			}

			if(subGlobalSpeed)
			{
				transform.localPosition = new Vector3(transform.localPosition.x + Time.deltaTime * (speed),transform.localPosition.y, transform.localPosition.z);
			}else
			{
				transform.position = new Vector3(transform.position.x + Time.deltaTime * (speed)- Time.deltaTime * GameController.globalSpeed, transform.position.y, transform.position.z);
			}
		}
	}
}
