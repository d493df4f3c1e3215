/*
 * Keeps this object at its starting rotation and starting offset from its parent, so it follows
 * the parent's movement without turning; a parent must exist at Start.
 */
using UnityEngine;

public class HitTextScript : MonoBehaviour
{
	Quaternion currentRotation;
	Vector3 currentPositon;

	void Start ()
	{
		currentRotation = transform.rotation;
		
		currentPositon = transform.position - transform.parent.position;
	}
	
	
	void Update ()
	{
		if (transform.rotation != currentRotation)
		{
			transform.rotation = currentRotation;
		}
		
		transform.position = transform.parent.position + currentPositon;
	}
}
