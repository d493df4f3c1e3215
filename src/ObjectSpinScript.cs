/*
 * Spins the object about the rotation axis at speed degrees per second, after first turning it by
 * a random multiple of speed along that axis.
 */
using UnityEngine;

public class ObjectSpinScript : MonoBehaviour 
{
	public float speed = 100;
	public Vector3 rotation = new Vector3(0,1,0);

	void Start () 
	{
		transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles + this.rotation*UnityEngine.Random.Range(-180,180)*speed);
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles +this.rotation*speed * Time.deltaTime);
	}
}
