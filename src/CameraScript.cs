/*
 * When zoomOut is set, the camera starts at startPos and eases toward targetPos over the following
 * frames.
 */
using UnityEngine;
using System.Collections;

public class CameraScript : MonoBehaviour 
{
	public float yOffset = 0.0f;
	
	public bool zoomOut = false;
	public float maxHeight = 10.0f;
	
	Vector3 targetPos = new Vector3(25, 6, -29.69f);
	Vector3 startPos = new Vector3(10.4f, -2.6f, -11.75f);

	void Start()
	{
		if (zoomOut)
		{
			transform.localPosition = startPos;
			StartCoroutine(Move());
		}
		
		
	}
	
	IEnumerator Move()
	{
		while (transform.localPosition != targetPos)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, 2*Time.deltaTime);
			
			// Lerping by a fraction of the remaining gap never lands exactly, so the position
			// snaps once it is within 0.1 units, which lets the loop end.
			if (Vector3.Distance(transform.localPosition, targetPos) < 0.1f)
			{
				transform.localPosition = targetPos;
			}
			
			yield return null;
		}
	}
}
