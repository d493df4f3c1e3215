/*
 * Scrolls the object along x with the same speed rule and edge wrapping as LevelMovingObject, but
 * it needs no LevelSwitchScript and triggers nothing when it wraps. The loop only runs while
 * globalSpeed is positive or minMoveSpeed is nonzero, so with both at zero the object stays still.
 */
using System;
using UnityEngine;

public class MovingObject : MonoBehaviour
{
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
				transform.localPosition = new Vector3(leftX - UnityEngine.Random.Range(-randomDist, 0), transform.localPosition.y, transform.localPosition.z);
			}
			if(transform.localPosition.x < leftX)
			{
				// Past the left edge it reappears at RightX minus a random 0..randomDist, which
				// keeps it inside the band.
				transform.localPosition = new Vector3 (RightX - UnityEngine.Random.Range (0, randomDist), transform.localPosition.y, transform.localPosition.z);
			}
			float speed;
			if(moveSpeed >= 0)
			{
				if(!decay)
				{
					speed = Mathf.Clamp(moveSpeed * (GameController.globalSpeed / GameController.main.startSpeed) * speedBoost, minMoveSpeed, Mathf.Infinity);
				}else
				{
					speed = Mathf.Clamp(moveSpeed*2f - moveSpeed * (GameController.globalSpeed / GameController.main.startSpeed) * speedBoost, Mathf.NegativeInfinity, minMoveSpeed);
				}
			}else{
				if(!decay)
				{
					// For a negative moveSpeed the clamp flips and minMoveSpeed becomes an upper
					// bound, so minMoveSpeed -2 keeps it moving left at 2 units per second or
					// faster.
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
				// Without subGlobalSpeed the world x moves by speed minus globalSpeed per second:
				// speed 12 and globalSpeed 10 move it 2 units right each second.
				transform.position = new Vector3(transform.position.x + Time.deltaTime * (speed)- Time.deltaTime * GameController.globalSpeed, transform.position.y, transform.position.z);
			}
		}
	}
}
