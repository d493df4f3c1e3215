/*
 * Rotates each surface about the left axis every frame to give a flickering magnet look, with
 * occasional large jumps and direction flips.
 */
using UnityEngine;

public class MagnetEffectScript : MonoBehaviour {

    public GameObject[] surfaces;
    public float speedX = 2f;
    public float speedY = 3f;
    int direction = 1;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        foreach (GameObject g in surfaces) {
            // One frame in eight, a surface jumps 102 to 201 degrees, and two times in six the
            // shared direction flips first.
            if (Random.Range(0, 8) >= 7) {
                if (Random.Range(0, 6) >= 4) direction *= -1;
                g.transform.Rotate(Vector3.left, direction * (2f + Random.Range(100, 200)));
            } else {
                g.transform.Rotate(Vector3.left, direction * 2f);
            }
        }
	}
}
