/*
 * Fades speed lines in with global speed and turns the renderer off when they are fully
 * transparent.
 */
using UnityEngine;

public class SpeedLinesScript : MonoBehaviour {

	void Start() {
		Color c = renderer.sharedMaterial.color;
		c.a = 0;
		renderer.sharedMaterial.color = c;
	}

	void Update () {
		Color c = renderer.sharedMaterial.color;
		// Speed 90 gives alpha 0.18, 72 or less gives 0, and 122 or more is capped at 0.5;
		// sharedMaterial changes every renderer using it.
		c.a = Mathf.Clamp (GameController.globalSpeed/100 - 0.72f, 0, 0.5f);
		renderer.sharedMaterial.color = c;

		if (renderer.enabled) {
			if (renderer.sharedMaterial.color.a == 0.0f) {
				renderer.enabled = false;
			}
		}
		else {
			if (renderer.sharedMaterial.color.a != 0.0f) {
				renderer.enabled = true;
			}
		}
	}
}
