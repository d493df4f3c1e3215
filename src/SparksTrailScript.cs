using UnityEngine;

/// <summary>
/// Makes one sparksEffect at this position every delay seconds.
/// </summary>
public class SparksTrailScript : MonoBehaviour {
  public GameObject sparksEffect;

  private float delay = 1f;
  private float startTime = Time.time;

	// Use this for initialization
	void Start () {
    // Reset here so the first spark comes one delay after the object starts.
    startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
    if (Time.time > (startTime + delay)) {
      startTime = Time.time;
      Instantiate(sparksEffect, transform.position, Quaternion.identity);
    }
	}
}
