/*
 * Orbit camera driven by the mouse, sitting as a child of a pivot object. Left drag pans the
 * pivot, right drag spins it about world up, and the scroll wheel changes the camera height, which
 * eases toward its target and is always tilted to face the pivot. After each change a downward
 * raycast lifts the camera above any surface beneath it.
 */
using UnityEngine;

public class CameraPanScript : MonoBehaviour {

	private const float cameraSpeed = 20.0f;
	/// <summary>
	/// Static, so the last instance to run Start sets it for GetCameraTarget; it is unset before
	/// any Start.
	/// </summary>
	private static GameObject cameraTarget;
	/// <summary>
	/// zoom is the camera's current local height; targetZoom is the clamped height it eases toward.
	/// </summary>
	private float zoom;
	private float targetZoom;
	private static float targetHeight;
	
	public float panSpeed = 200.0f;	
	public float rotateSpeed = 200.0f;
	public float zoomSpeed = 10.0f;
	
	public float minZoom = 5f;
	public float maxZoom = 100f;
	public float distanceFromCamera = -15;
	public float CamTargHeight = 3f;
	public float initialZoom = 25;
	
	void Start () 
	{
		cameraTarget = transform.parent.gameObject;
		transform.localPosition = new Vector3(0 , initialZoom , distanceFromCamera);
		LookAtCTarget();
		zoom = initialZoom;
		targetZoom = initialZoom;
	}

	void Update () 
	{
		updateCamera();
	}
	
	private void updateCamera()
	{		
		float panX = GetPanX();
		float panZ = GetPanZ();		
		float rotateAmount = GetRotate();		
		targetZoom -= GetZoom();
						
		if((panX != 0 || panZ != 0))
		{
			// Translate uses the pivot's own axes, so panning follows its rotation. A world axis
			// that leaves the ±200 range is put back on its own, while the other axis keeps its step.
			Vector3 lastPos = cameraTarget.transform.position;
			cameraTarget.transform.Translate(new Vector3(panX,0,panZ));
			
			if(cameraTarget.transform.position.x < -200 || cameraTarget.transform.position.x > 200)
			{
				cameraTarget.transform.Translate(new Vector3(lastPos.x - cameraTarget.transform.position.x,0,0), Space.World);
			}
			if(cameraTarget.transform.position.z < -200 || cameraTarget.transform.position.z > 200)
			{
				cameraTarget.transform.Translate(new Vector3(0,0,lastPos.z - cameraTarget.transform.position.z), Space.World);
			}
			
			CameraCheck();
		}
		else if ((rotateAmount != 0))
		{
			// Rotation only applies on frames with no pan.
			cameraTarget.transform.RotateAround(cameraTarget.transform.position , Vector3.up , rotateAmount);
			CameraCheck();
		}
		
		if(zoom != targetZoom)
		{			
			if(targetZoom > maxZoom)
			{
				targetZoom = maxZoom;
			}
			else if(targetZoom < minZoom)
			{
				targetZoom = minZoom;
			}
			
			// Moves 10% of the remaining gap each frame; for example, going from 25 toward 15
			// gives 24, then 23.1.
			zoom = Mathf.Lerp(zoom , targetZoom , .1f);
			
			// Snaps once zoom rounded to hundredths equals the target, which stops this block from
			// running again.
			if(Mathf.Round(zoom*100) == targetZoom*100)
			{
				zoom = targetZoom;			
			}
			transform.localPosition = new Vector3(0 , zoom , distanceFromCamera);
			
			LookAtCTarget();
			CameraCheck();
		}
		
	}
	
	private float GetPanX() 
	{
		float value = 0.0f;
		if(Input.GetMouseButton(0))
		{
			value = -Input.GetAxis("Mouse X") * panSpeed * Time.deltaTime;
		}
		return value;
	}
	
	private float GetPanZ() 
	{
		float value = 0.0f;
		if(Input.GetMouseButton(0))
		{
			value = -Input.GetAxis("Mouse Y") * panSpeed * Time.deltaTime;
		}
		return value;
	}
	
	private float GetRotate() 
	{
		float value = 0.0f;
		if(Input.GetMouseButton(1))
		{
			value = Input.GetAxis("Mouse X") * rotateSpeed * Time.deltaTime;
		}
		return value;
	}
	
	private float GetZoom() 
	{
		float value = 0.0f;
		if (Input.GetAxis("Mouse ScrollWheel") != 0)
		{
			value = Input.GetAxis("Mouse ScrollWheel") * zoomSpeed;
		}
		return value;
	}

	private void LookAtCTarget()
	{
		// Pitch is atan(height / distance), turned into degrees, so the camera tilts down toward
		// the pivot; height 25 and distance 15 give about 59 degrees.
		Vector3 lookAngles = new Vector3(Mathf.Rad2Deg * Mathf.Atan(transform.localPosition.y/Mathf.Abs(transform.localPosition.z)),0,0);
		Quaternion newRotation = new Quaternion();
		newRotation.eulerAngles = lookAngles;
		transform.localRotation = newRotation;		
	}
	
	private void CameraCheck()
	{
		RaycastHit hit;
		// Casts from 100 above the camera for 102 units, reaching 2 below it. A hit sets the
		// height to 2 above the surface, measured from the pivot.
		if( Physics.Raycast(transform.position + Vector3.up * 100, Vector3.up * -1, out hit, 102.0f) ) 
		{
			zoom = (hit.point.y + 2) - cameraTarget.transform.position.y;
			transform.localPosition = new Vector3(0 , zoom , distanceFromCamera);
			LookAtCTarget();
		}
	}
	
	public static Vector3 GetCameraTarget()
	{
		return cameraTarget.transform.position;
	}	
}
