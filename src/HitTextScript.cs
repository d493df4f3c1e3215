/*
 * Keeps this object at its starting rotation and starting offset from its parent, so it follows
 * the parent's movement without turning; a parent must exist at Start.
 */
using UnityEngine;

public class HitTextScript : MonoBehaviour
{
	Quaternion startRotation;
	Vector3 parentOffset;

	void Start ()
	{
		startRotation = transform.rotation;
		
		parentOffset = transform.position - transform.parent.position;
	}
	
	
	void Update ()
	{
		if (transform.rotation != startRotation)
		{
			transform.rotation = startRotation;
		}
		
		transform.position = transform.parent.position + parentOffset;
	}
}
