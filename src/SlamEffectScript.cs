/*
 * Sets the renderer's texture from level on every frame. Levels 1 to 3 show one still texture, and
 * levels 4 and 5 each loop four frames on a timer. The two loops keep separate counters but share
 * frameStart, so a loop resumes where it stopped when level changes back to it. Any other level
 * leaves the texture as it is.
 */
using UnityEngine;

public class SlamEffectScript : MonoBehaviour {

	public int level = 1;//this will determine what animation is playing
	public Texture level1;	
	public Texture level2;	
	public Texture level3;	
	public Texture level41;
	public Texture level42;
	public Texture level43;
	public Texture level44;	
	public Texture level51;
	public Texture level52;
	public Texture level53;
	public Texture level54;	


	private int level4Counter = 1;//keeps track of frame number
	private int level5Counter = 1;//keeps track of frame number
	private float framedelay = 0.0333f;//speed the frames switch
	private float frameStart;//when we started a frame, used to do speed reset properly

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (level == 1) {
			renderer.material.mainTexture = level1;
		}
		else if (level == 2) {
			renderer.material.mainTexture = level2;
		}
		else if (level == 3) {
			renderer.material.mainTexture = level3;
		}
		else if (level == 4) {
			// framedelay 0.0333 holds each frame for just over 1/30 s, so a four-frame loop takes
			// at least about 0.13 s; frameStart starts at 0, so the first switch comes once
			// Time.time passes 0.0333.
			if (Time.time > frameStart + framedelay) {//test if time to switch
				if (level4Counter == 1) {
					renderer.material.mainTexture = level41;
				}
				else if (level4Counter == 2) {
					renderer.material.mainTexture = level42;
				}
				else if (level4Counter == 3) {
					renderer.material.mainTexture = level43;
				}
				else if (level4Counter == 4) {
					renderer.material.mainTexture = level44;
				}				
				// Wrapping from 4 back to 1 keeps the counter in the 1 to 4 range that the
				// branches test.
				level4Counter +=1;
				if (level4Counter > 4) {
					level4Counter = 1;
				}
				frameStart = Time.time;
			}
		}
		else if (level == 5) {
			if (Time.time > frameStart + framedelay) {//test if time to switch
				if (level5Counter == 1) {
					renderer.material.mainTexture = level51;
				}
				else if (level5Counter == 2) {
					renderer.material.mainTexture = level52;
				}
				else if (level5Counter == 3) {
					renderer.material.mainTexture = level53;
				}
				else if (level5Counter == 4) {
					renderer.material.mainTexture = level54;
				}				
				level5Counter +=1;
				if (level5Counter > 4) {
					level5Counter = 1;
				}
				frameStart = Time.time;
			}
		}
	}
}
