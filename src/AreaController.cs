/*
 * Swaps the level's scenery, either on a timer or on key presses. Update starts a transition to
 * the next area once waitAreaTransition seconds, shifted by a random offset, have passed, and
 * StartTransition lets only one transition run at a time. The Transition coroutine pauses normal
 * spawning, measures its phases by how far this object moves along x, and blends the bottom
 * platform from the old texture to the new one. It then restores spawning and reports the new area
 * to MissionController. The static transitioning flag is reset in Start.
 */
using UnityEngine;
using System;
using System.Collections;

public class AreaController : MonoBehaviour 
{
	public static AreaController main;
	public GameObject transitionPiece;
	public GameObject[] backgrounds;
	public Material[] platformMaterials;
	public Texture[] areaPlatformTexs;
	public Renderer botPlatformRenderer;
	
	public Material botPlatformMat1;
	public Material botPlatformMat2;
	
	/// <summary>
	/// Start of the wait for the next automatic transition; a transition begins once this plus
	/// waitAreaTransition has passed.
	/// </summary>
	float time;
	
	int _currentBackground = 0;
	public int currentBackground { get { return _currentBackground; } }
	
	public static bool transitioning = false;
	
	public float waitAreaTransition = 60;
	public float waitATRange = 20;
	
	float phaseEndX = 200;
	public float distWaitFirstHalf = 100;
	public float distWaitTransition = 50;
	public float distWaitSecondHalf = 100;
    
	void Awake()
	{
		main = this;
	}
	
	void Start () 
	{
		transitioning = false;
		
		PlatformControllerScript.spawnDreams = true;
		PlatformControllerScript.spawnEnemies = true;
		PlatformControllerScript.spawnObstacles = true;
		PlatformControllerScript.spawnPlatforms = true;
		PlatformControllerScript.spawnPowerups = true;
		
		foreach(Material mat in platformMaterials)
		{
			mat.mainTexture = areaPlatformTexs[0];
		}
		botPlatformRenderer.sharedMaterial.mainTexture = areaPlatformTexs[0];
		
		
		// With the defaults, the offset falls between -10 and +10 seconds, so the first automatic
		// change comes 50 to 70 seconds after Start.
		time = Time.time + UnityEngine.Random.Range(-waitATRange/2f, waitATRange/2f);
	}
	

	void Update ()
	{
		if (!transitioning && time + waitAreaTransition < Time.time)
		{
			// Mathf.Repeat wraps the next index: with five backgrounds, area 4 goes on to 0.
			StartTransition((int)Mathf.Repeat(_currentBackground+1, backgrounds.Length));
		}
		
		// Keys A, S, D, F and G force areas 0 to 4; StartTransition ignores them while a
		// transition runs or when the index is past the end of backgrounds.
		if (Input.GetKeyDown(KeyCode.A) && _currentBackground != 0)
		{
			main.StartTransition(0); 
		}
		if (Input.GetKeyDown(KeyCode.S) && _currentBackground != 1)
		{
			main.StartTransition(1); 
		}
		if (Input.GetKeyDown(KeyCode.D) && _currentBackground != 2)
		{
			main.StartTransition(2); 
		}
		if (Input.GetKeyDown(KeyCode.F) && _currentBackground != 3)
		{
			main.StartTransition(3);
		}
		if (Input.GetKeyDown(KeyCode.G) && _currentBackground != 4)
		{
			main.StartTransition(4); 
		}
	}
	
	public void StartTransition(int area)
	{
		if (!transitioning && area < backgrounds.Length)
		{
			transitioning = true;
						
			StartCoroutine( Transition(area) );
		}
	}
	
	IEnumerator Transition(int area)
	{
		AudioController.main.EnableEcho(true);
		
		// During a boss every spawn stays off; otherwise only dreams and powerups keep spawning
		// through the transition.
		if (BossController.spawnBoss)
		{
			PlatformControllerScript.spawnDreams = false;
			PlatformControllerScript.spawnEnemies = false;
			PlatformControllerScript.spawnObstacles = false;
			PlatformControllerScript.spawnPlatforms = false;
			PlatformControllerScript.spawnPowerups = false;
		}
		else
		{
			PlatformControllerScript.spawnDreams = true;
			PlatformControllerScript.spawnEnemies = false;
			PlatformControllerScript.spawnObstacles = false;
			PlatformControllerScript.spawnPlatforms = false;
			PlatformControllerScript.spawnPowerups = true;
		}

		GameObject transitionGO = (GameObject)Instantiate(transitionPiece, transform.position, transitionPiece.transform.rotation);


		phaseEndX = transform.position.x + distWaitFirstHalf;
		bool dreamsAdded = false;
		while (phaseEndX > transform.position.x)
		{
			// True once x has covered a quarter of the first half, and three bias spawns are
			// queued only once. With the defaults, stime is (75 + 50) / 25 = 5 seconds ahead.
			if (phaseEndX - distWaitFirstHalf*0.75f < transform.position.x && !dreamsAdded)
			{	
				float stime = Time.time + (distWaitFirstHalf*0.75f+distWaitTransition)/25f;
				
				PlatformControllerScript.main.biasList.Add(PlatformControllerScript.main.GetQuickSquareSpawn(0, stime, 0));
				PlatformControllerScript.main.biasList.Add(PlatformControllerScript.main.GetQuickSquareSpawn(0, stime, 0));
				PlatformControllerScript.main.biasList.Add(PlatformControllerScript.main.GetQuickSquareSpawn(0, stime, 0));
				
				dreamsAdded = true;
			}
			yield return null;
		}
		
		// If the player died during the first half, the area stays as it was and only the
		// transitioning flag is cleared.
		if (!GameController.main.playerControl.isDead)
		{
			backgrounds[_currentBackground].SetActive(false);
			backgrounds[area].SetActive(true);
		
			//main platforms
			foreach(Material m in platformMaterials)
			{
				m.mainTexture = areaPlatformTexs[area];
			}
		
		
			//bottom platforms 
			botPlatformMat1.mainTexture = areaPlatformTexs[area];
			botPlatformMat1.SetTextureOffset("_MainTex", botPlatformRenderer.material.GetTextureOffset("_MainTex")); // so its synced
			// Mat2 takes the outgoing texture, so this must run before _currentBackground is
			// overwritten below.
			botPlatformMat2.mainTexture = areaPlatformTexs[_currentBackground];
			botPlatformMat2.SetTextureOffset("_MainTex", botPlatformRenderer.material.GetTextureOffset("_MainTex")); // so its synced
			
			_currentBackground = area;


			AudioController.main.ChangeBackground(area, GameController.globalSpeed/GameController.main.startSpeed);



		// The mesh is drawn with both materials while the second one, holding the old texture,
		// fades out.
		botPlatformRenderer.sharedMaterials = new Material[]{botPlatformMat1, botPlatformMat2};
			
			
			phaseEndX = transform.position.x + distWaitTransition;

			Color c = botPlatformRenderer.sharedMaterials[1].color;
			
			while (phaseEndX > transform.position.x)
			{
				float cDist = phaseEndX - transform.position.x;
				// Alpha falls from 1 to 0 as the remaining distance shrinks: with 25 of 50 units
				// left it is 0.5, and values above 0.95 are held at 1.
				float alpha = cDist / distWaitTransition;
				if (alpha > 0.95f)
				{
					alpha = 1;
				}
				c.a = alpha;
				botPlatformRenderer.sharedMaterials[1].color = c;
				yield return null;
			}

			// sharedMaterial is the first entry, botPlatformMat1, so only the new texture remains.
			botPlatformRenderer.sharedMaterials = new Material[]{botPlatformRenderer.sharedMaterial};

			GameController.main._Rollback(transitionGO);
			
			AudioController.main.EnableEcho(false);
			
			phaseEndX = transform.position.x + distWaitSecondHalf;

			while (phaseEndX > transform.position.x)
			{
				yield return null;
			}
			
			if (BossController.spawnBoss)
			{
				if (BossController.main)
				{
					BossController.main.StopSpawns();
				}
			}
			else
			{
				PlatformControllerScript.spawnDreams = true;
				PlatformControllerScript.spawnEnemies = true;
				PlatformControllerScript.spawnObstacles = true;
				PlatformControllerScript.spawnPlatforms = true;
				PlatformControllerScript.spawnPowerups = true;
			}


			// A further fixed 50 units pass before the transition piece is removed and the mission
			// check runs.
			phaseEndX = transform.position.x + 50;
			
			while (phaseEndX > transform.position.x)
			{
				yield return null;
			}
			
			Destroy(transitionGO);
			
			MissionController.main.Transition(area);
			
			time = Time.time + UnityEngine.Random.Range(-waitATRange/2f, waitATRange/2f);
		}
		transitioning = false;
	}
}
