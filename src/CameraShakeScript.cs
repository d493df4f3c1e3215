/*
 * Jitters the object by a shrinking random offset each frame for about 20 frames after Shake. It
 * then steps back 0.05 per axis per frame, and finally subtracts what remains so it returns to
 * where it was when the shake began.
 */
using UnityEngine;

public class CameraShakeScript : MonoBehaviour
{

	float shake_decay;
	float shake_Intensity;
	bool shake;
	
	Vector3 totalOffset = Vector3.zero;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(shake_Intensity > 0)
		{
			Vector2 randomOffset = (Random.insideUnitCircle * shake_Intensity);
			Vector3 offset = new Vector3(randomOffset.x,randomOffset.y,0);
			totalOffset += offset;
			transform.position += offset;
			shake_Intensity -= shake_decay;
		}
		else if(shake)
		{
			float x_offset = 0, y_offset = 0;
			if(totalOffset.x > .05f)
			{
				x_offset -= .05f;
			}
			if(totalOffset.x < -.05f)
			{
				x_offset += .05f;
			}
			if(totalOffset.y > .05f)
			{
				y_offset -= .05f;
			}
			if(totalOffset.y < -.05f)
			{
				y_offset += .05f;
			}
			
			transform.position += new Vector3(x_offset,y_offset,0);
			totalOffset.x += x_offset;
			totalOffset.y += y_offset;
			
			if(x_offset == 0 && y_offset == 0)
			{
				transform.position -= totalOffset;
				shake = false;
			}
		}
	}
	
	public void Shake()
	{
		// Clearing totalOffset means a shake started during another one only undoes the
		// displacement added from here on.
		totalOffset = Vector3.zero;
		shake_decay = 0.05f;
		shake_Intensity = 1;	
		shake = true;
	}
}
