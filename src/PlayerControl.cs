using UnityEngine;
using System.Collections;
using SmartLocalization;

public class PlayerControl : MonoBehaviour
{

	// List of Customizable Sections
	[System.Serializable] public class CustomizePlaces
	{
		public GameObject Hat;
		public GameObject ArmL;
		public GameObject ArmR;
		public GameObject LegL;
		public GameObject LegR;
		public GameObject Sword;
	}
	
	// Jump power limits
	public float maxJumpPower = 42.0f;
	public float minJumpPower = 4.0f;
	
	public float jumpTime = 0.35f;
	public float maxJumpCount = 2.0f;
	
	public float stunAmount = 1.0f;
	public float attackCooldown = 0.2f;
	public float attackWindow = 0.1f;
	
	// Holder for PC/Main Menu Control
	public static PlayerControl main;
	
	// Values which vary in powerups etc
	private PlayerComponentsScript _pcs;
	public PlayerComponentsScript pcs
	{
		get
		{
			if(_pcs == null)
			{
				// The first read of pcs instantiates the PlayerComponents prefab from Resources
				// and parents it at this object's origin. Any access, even from Start or a reset
				// method, creates it.
				GameObject instance = Instantiate(Resources.Load("PlayerComponents")) as GameObject;
				instance.transform.parent = transform;
				instance.transform.localPosition = Vector3.zero;
				_pcs = instance.GetComponent<PlayerComponentsScript>();
			}
			return _pcs;
		}
		set { _pcs = value; }
	}
	private ShoulderPadScript[] shoulderPads = new ShoulderPadScript[0];
	public bool postRevive = false;
	private float scalingJumpPower = 0.0f;
	private float jumpCount = 0.0f;
	private float jumpHoldTime = 0;
	private float jumpStart = 0;
	public float screenXPositionSnap = 0.2f;
	private bool stunned = false;
	private float stunTime = 0.0f;

	public GameObject swordTrail;
	public GameObject playerTrail;
	public SwordScript swordScript;
	private TrailArc swordTA;
	private float attackTime = 0.0f;
	private float trailTime = 0.0f;
	private TrailArc playerArc;

	public GameObject shoulderPadObject;
	public Material shoulderGold;
	public GameObject[] sPadPlacements;
	private float dashSpeedIncrease;
	private bool dash = false;
	private float dashTime = 0.0f;
	public float _flameLvl = 0.0f;
	private float flameTime = 0.0f;
	
	private float magnetStart, magnetDuration, magnetRadius;
	public bool magnetActive;
	GameObject magnetOld;
	private Tap tap = new Tap();
	
	private float invulnerableStart,invulnerableDuration;
	private bool invulnerableActive;
	private bool invulnerableStopOnGround;
	
	//StoneFun
	bool groundSlam = false;
	bool reviveSlam = false;
	private float footstepRate = 0.3335f;
	public AudioSource audioSourceDeath;
	private float footstepLast;
	
	//Person Customisation
	public CustomizePlaces customizePlaces = new CustomizePlaces();

	// Materials used by the Player
	public Renderer mainRenderer;
	public Material deathMat;

	// Approach Location
	public GameObject enemyAimPos;
	public Animator animator;
	public GameObject projectile;

	// What Player ragdolls into
	public Rigidbody[] ragdolls;
	public Rigidbody swordRagdoll;

	// Maximum player jump height
	public int maxHeight = 22;

	// General character control stuff
	float yKill = -20.0f;	
	private CharacterController controller;
	private Vector3 moveDirection = Vector3.zero;

	// Game Score Variables
	[System.NonSerialized]
	public float score = 0;	
	[System.NonSerialized]
	public int endScore = 0; 
	public int deathCountThisRun = 0; 
	[System.NonSerialized]
	public int pickupCount = 0;
	[System.NonSerialized]
	public bool isDead = false;
	
	// Mission Metrics
	private int enemiesKilled = 0;
	private int metricDeflectCount;
	private int metricWallsHit;
	private int metricWallsDestroyed;
	private int metricSlamAttack;
	private int metricSlamAttackKills;
	private int metricJumpCount;
	private int metricAttackCount;
	private int metricAttackHitCount;
	public int metricMagnetCount;
	private int metricShoesCount;
	private int metricArmorCount;
	private bool metricDazedDeath;
	public int metricBossKills;

	public bool freeRevive = true;
	
	// Initializes Important Variables for Gameplay
	void Start () 
	{		
		// Set Reference for this script as Master Player Script (used by UI)
		main = this;
		
		// Setup CharacterController
		controller = GetComponent<CharacterController>();
		
		// Setup Game Variables
		GameController.globalSpeed = GameController.main.startSpeed;
		
		// Apply Player Customisation
		CustomizeController.main.ChangeHat(GameController.main.hatPicked,false);
		CustomizeController.main.ChangeArming(GameController.main.armingPicked,false);
		CustomizeController.main.ChangeLegging(GameController.main.leggingPicked,false);
		CustomizeController.main.ChangeSword(GameController.main.swordPicked,false);
		CustomizeController.main.ChangeSkin(GameController.main.skinPicked);
		
		// Footstep Sound
		footstepLast = Time.time;
		
		// Uodate Gear Bonus
		GameController.main.UpdateGearBonus();
		
		// Add Gear Bonus Armor if Year
		if (GameController.main.suitStartArmor>0)
		{
			for(int i = 0; i < GameController.main.suitStartArmor; i++)
			{
				Flame(20f);
			}
		}
		// Add Gear Bonus Permanent Magnet if Year
		if (GameController.main.suitPermMagnet>0)
		{
			float magnetRadius = GameController.main.GetPowerUpPower(1,GameController.main.suitPermMagnet);
			ActivateMagnet(magnetRadius, 10000, true);	
		}
		
		// Add Powerup Bonuses
		if (GameController.main.armour1.used) 
		{
			Flame(20);
			GameController.main.armour1.count--;
			GameController.main.armour1.used = false;
		}
		if (GameController.main.armour2.used) 
		{
			Flame(20);
			Flame(20);
			GameController.main.armour2.count--;
			GameController.main.armour2.used = false;
		}
		if (GameController.main.magnet.used) 
		{
			ActivateMagnet(GameController.main.GetPowerUpPower(1,5),GameController.main.GetPowerUpPower(2,5),true);
			GameController.main.magnet.count--;
			GameController.main.magnet.used = false;
		}
		if (GameController.main.distance1.used) 
		{
			Dash(new Vector2(3,13.33f));
			GameController.main.distance1.count--;
			GameController.main.distance1.used = false;
		}
		if (GameController.main.distance2.used) 
		{
			Dash(new Vector2(5,16));
			GameController.main.distance2.count--;
			GameController.main.distance2.used = false;
		}
		
		// Set Mission Metrics forthis run
		MissionController.main.newRun();
		
		// Update Distance to Missions
		StartCoroutine(UpdateDistance());
	}
	
	// Keep Missions Updated 
	IEnumerator UpdateDistance()
	{
		// The loop exits once postRevive is set, so mission distance stops updating from this
		// coroutine after a revive. Updates are skipped while dead but the loop keeps waiting.
		while(!postRevive)
		{
			if(!isDead) MissionController.main.Distance(score);
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	// Updates Running actions
	void Update() 
	{
		// Collect Input
		tap.UpdateTap();

		// Don't bother doing anything if Player is dead...
		if(!isDead)
		{
			// Booster Gametime Acceleration and Shield Adjustment if boosting
			if (dash)
			{	
				if (dashTime < Time.time)
				{
					// Postboost... slow down world and sound
					GameController.globalSpeed = Mathf.Lerp(GameController.globalSpeed, GameController.main.startSpeed, 2 * Time.deltaTime);
					audio.volume = Mathf.Lerp(audio.volume, 0 , 2 * Time.deltaTime);
					
					// The dash only ends once the eased world speed is within 0.1 of startSpeed.
					// Until then the shield, trail and audio stay on and dash stays true.
					if(GameController.globalSpeed-0.1f < GameController.main.startSpeed)
					{
						// The shield is shared with armour: below level 2 it is switched off,
						// otherwise it is left on at half alpha.
						if (_flameLvl<2) 
						{
							// If not armoured then disable forcefield
							pcs.shield.SetActive(false);
						}
						else 
						{
							// Set Force Field alpha
							Color newColour = pcs.shield.renderer.material.GetColor("_Color");
							newColour.a = 0.5f;
							pcs.shield.renderer.material.SetColor("_Color",newColour);
						}
						
						// Set time back to normal
						GameController.globalSpeed = GameController.main.startSpeed;
						
						// Dash has ended
						dash = false;
						
						// Stop boost audio
						audio.Stop();
						
						// Stop Trail
						pcs.trailPS.enableEmission = false;
					}				
				}
				else
				{
					// Dash has not yet ended... movement and audio control
					if (_flameLvl<3)
					{
						// Movement
						moveDirection.y += GameController.main.gravity * Time.deltaTime;
						
						if (tap.GetTap(1)) 
						{
							moveDirection.y += 1000* Time.deltaTime;
						}
						
						if (tap.GetTap(0)) 
						{
							moveDirection.y -= 1000* Time.deltaTime;
						}
					}
					
					// Dash Accellleration and audio adjustment
					GameController.globalSpeed = Mathf.Lerp(GameController.globalSpeed, GameController.main.startSpeed * dashSpeedIncrease, 2 * Time.deltaTime);
					audio.volume = Mathf.Lerp(audio.volume,GameController.main.soundVolume , 2 * Time.deltaTime);	
				}
			}
			
			// Ensure player is within maximum height and all that jazz
			Vector3 clampedPos = transform.position;
			clampedPos.y = Mathf.Clamp(clampedPos.y, -999,maxHeight);
			transform.position = clampedPos;
			
			// Keeps animations updated
			if (moveDirection.y < GameController.main.gravity*-4.5f*Time.deltaTime && jumpCount == 0) 
			{
				jumpCount = 1;
				animator.SetBool("Jumping",true);
			}
			
			// Handle Armor Blinking and Reset
			if (_flameLvl>=3)
			{
				// Armour at level 3 expires at flameTime and drops back to a single level 1 pad
				// set lasting 5 seconds. In the last 3 seconds the pads blink.
				if (flameTime<Time.time)
				{
					ResetFlame();
					Flame(5);
				}
				else if (flameTime-3<Time.time)
				{
					for(int i = 0; i < shoulderPads.Length; i++)
					{
						// This starts a Blink coroutine on every frame of the last 3 seconds. Each
						// one toggles only while under 2 seconds remain.
						StartCoroutine("Blink",shoulderPads[i].mainRenderer);
					}
				}
				else if (_flameLvl>3)
				{
					ResetFlame();
				}
			}
		
			// Handle magnet
			if (magnetActive)
			{
				// If there are any pickups in range, pull them towards us
				Collider[] hitColliders = Physics.OverlapSphere(transform.position + (Vector3.up*2), magnetRadius);
				// Each pickup first moves at world speed, then is eased 4 per second toward a
				// point one unit above the player's feet.
				foreach (Collider col in hitColliders)
				{		
					if(col.tag == "Pickup")
					{
						col.transform.position = Vector3.MoveTowards(col.transform.position,transform.position+Vector3.up,GameController.globalSpeed*Time.deltaTime);
						col.transform.position = Vector3.Lerp(col.transform.position,transform.position+Vector3.up,4.0f*Time.deltaTime);
					}
				}
				
				// When the magnetic period ends
				if (Time.time>magnetStart+magnetDuration || GameController.main.playerControl.isDead)
				{
					// With a suit permanent magnet, an expiring magnet is replaced by a fresh
					// permanent one instead of being turned off.
					if(GameController.main.suitPermMagnet==0)
					{
						MagnetReset();
					}
					else
					{
						float magnetRadius = GameController.main.GetPowerUpPower(1,GameController.main.suitPermMagnet);
						ActivateMagnet(magnetRadius, 100000, true);
					}
				}
			}
			
			// Don't forget invulnerability, man's happy sometimes
			if (invulnerableActive) 
			{
				// A stopOnGround invulnerability hides the shield until landing, and landing ends
				// it.
				if (controller.isGrounded && !invulnerableStopOnGround && !pcs.shield.activeSelf) 
				{
					pcs.shield.SetActive(true);
				}
				if (Time.time > invulnerableStart + invulnerableDuration || GameController.main.playerControl.isDead || (controller.isGrounded && invulnerableStopOnGround) ) 
				{
					InvulnerableReset();
				}
			}
			
			// Player stunned?
			if(stunned)
			{
				if(stunTime < Time.time)
				{
					stunned = false;
					pcs.daze.enabled = false;
					pcs.daze.audio.Stop();
				}
			}
			else
			{
				// Check Attack Controls
				if(tap.GetTapDown(0))
				{
					// An attack needs the GUI not to be capturing the tap, no slam in progress,
					// the cooldown passed and no dash active.
					if(GUIUtility.hotControl == 0 && !groundSlam && attackTime + attackCooldown < Time.time && !dash)
					{						
						metricAttackCount++;
						Attack(null, string.Empty, false);
						attackTime = Time.time;
					}
				}
				
				// SLAM
				if(tap.GetTapDown(2) && !groundSlam && !controller.isGrounded && transform.position.y > 0)
				{
					if (dashTime < Time.time || _flameLvl==3)
					{
						metricSlamAttack++;
						ActivatePlayerTrail();
						// A fixed downward speed of -60 is used, and setting jumpCount to the
						// maximum blocks further jumps until landing.
						moveDirection.y = -60;
						jumpCount = maxJumpCount;
						groundSlam = true;
						animator.SetBool("GroundSlam",true);
						trailTime = Time.time+0.01f;
										
						// Reset Sword Slash Trail
						GameObject instance = Instantiate(swordTrail,swordScript.trailPosition.transform.position, Quaternion.identity) as GameObject;
						instance.transform.parent = swordScript.transform;
						if(swordTA) swordTA.emit = false;
						swordTA = instance.GetComponent<TrailArc>();	
										
						// Small Bit of Invulnerability
						if (GameController.main.GetPowerUpLevel(7)==1)
						{
						}
						else if (GameController.main.GetPowerUpLevel(7)>1) 
						{
							ActivateInvulnerable(1.0f);
						} 
						
						if ( GameController.main.GetPowerUpLevel(7)>0)
						{
							pcs.slamFX.SetActive(true);
							pcs.slamFX.GetComponent<SlamEffectScript>().level = GameController.main.GetPowerUpLevel(7);
						}
					}
				}
				// During a slam the trail deadline is pushed forward every frame, so LateUpdate
				// never stops the sword trail mid-slam.
				if(groundSlam) trailTime = Time.time+0.01f;
				
				// Check Jump Control
				if(tap.GetTapDown(1) && GUIUtility.hotControl == 0)
				{
					// Player can Jump if not holding down a button, isn't holding the jump already, and isn't against the spring...
					if(jumpHoldTime < 0.01f && jumpCount < maxJumpCount)
					{
						if (dashTime < Time.time || _flameLvl==3) 
						{
							// Jump!
							jumpHoldTime = 0.01f;
							jumpCount++;
							metricJumpCount++;
							jumpStart = Time.time;
							scalingJumpPower = minJumpPower;
							
							if (jumpCount>1)
							{
								AudioController.Play2dAudio(AudioController.main.playerJump2.RandomElement(),0.2f,false);
							}
							else 
							{	
								AudioController.Play2dAudio(AudioController.main.playerJump1.RandomElement(),0.2f,false);
							}
							
							// Animation Triggers & Jump Dust
							animator.SetBool("Jumping",true);
							
							if (jumpCount>1) 
							{
								animator.SetBool("MultiJump",true);
							}
							else 
							{
								pcs.jumpDust.Play();

							}
						}
					}
				}
					
				// Button not held down enough to jump higher
				if(tap.GetTapUp(1) && GUIUtility.hotControl == 0)
				{
					// Releasing the button ends the variable-height phase, so a short tap gives
					// only minJumpPower.
					jumpHoldTime = 0;
					scalingJumpPower = minJumpPower;
				}
				
				// The held-jump phase lasts at most jumpTime seconds of held input.
				if(tap.GetTap(1) && GUIUtility.hotControl == 0 && jumpHoldTime < jumpTime && jumpHoldTime >= 0.01f)
				{
					if (dashTime < Time.time || _flameLvl==3) 
					{
						// SCALING JUMP!!!!!
						scalingJumpPower = Mathf.MoveTowards(scalingJumpPower,maxJumpPower,maxJumpPower/jumpTime*Time.deltaTime);
						moveDirection.y = scalingJumpPower - (Time.time-jumpStart)*GameController.main.gravity*0.5f;
						jumpHoldTime+=Time.deltaTime;
					}
				}
		
					
				
			}
			
			// Apply Gravity if player is not on the ground...
			if (!controller.isGrounded) 
			{
				moveDirection.y -= GameController.main.gravity * Time.deltaTime;
			}
			
			
			// Updating movement tracek
			Vector3 targetPoint = Vector3.zero;
			if (Camera.main) 
			{
				// The target x is the world point at screenXPositionSnap of the screen width from
				// the right edge. At 0.2 the player is held at 80 percent across the screen.
				targetPoint = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width - screenXPositionSnap*Screen.width, 0, -30f));
			}
			
		
			// Final Direction Correct & Normalize Final Movement Vector
			moveDirection.x = (targetPoint.x - transform.position.x);
			// The x speed is chosen so that Move covers the whole gap to the target in one frame.
			// A zero deltaTime would divide by zero, so x is zeroed instead.
			if(Time.deltaTime > 0) moveDirection.x /= Time.deltaTime;
			else moveDirection.x = 0;
			
			// A constant small downward push keeps the CharacterController in contact so
			// isGrounded stays true while running.
			moveDirection.y -= 0.01f;
			
			
			// Move the controller
			controller.Move(moveDirection * Time.deltaTime);	
			
			// Footstep Audio Handling
			if(Time.time > footstepLast + footstepRate && controller.isGrounded)
			{
				//Player Steps☺
				AudioController.Play2dAudio(AudioController.main.playerStep.RandomElement(),0.6f,false);
				footstepLast = Time.time;
			}
			
			// Kill player if they hit the bottom of the level!
			if (transform.position.y <= yKill) 
			{
				//Death
				Death("Fall",true);
			}
			
			// Reset Speed and Jump for every touch of ground
			if (controller.isGrounded || (dashTime >= Time.time && _flameLvl<3))
			{
				moveDirection.y = 0;
				if (jumpCount != 0) 
				{
					if (!dash) 
					{
						// Play Landing SFX
						AudioController.Play2dAudio(AudioController.main.playerLanding.RandomElement(),1.0f,false);
					}
					
					jumpCount = 0;
					// Animatoooooor
					animator.SetInteger("Run",UnityEngine.Random.Range(0,3));
				}
				
				jumpHoldTime = 0;
				
				//Animations
				animator.SetBool("Jumping",false);
				
				if(groundSlam)
				{
					groundSlam = false;
					animator.SetBool("GroundSlam",false);
					pcs.slamFX.SetActive(false);
					ResetPlayerTrail();
					
					// SLAM DAMAGE Stuff if enough upgrades
					if (GameController.main.GetPowerUpLevel(7)>2) 
					{
						// Death Damage Area
						AudioController.Play2dAudio(AudioController.main.slamBig.RandomElement(),1.0f,false);
						
						float slamRadius = GameController.main.GetPowerUpPower(7);
						Collider[] hitColliders = Physics.OverlapSphere(GameController.main.player.transform.position, slamRadius);
						foreach (Collider col in hitColliders)
						{		
							if(col.tag == "Enemy")
							{
								// Death Damage!
								Attack(col.gameObject,"gs");
							}
						}

						// Particle Effect
						pcs.slamExplosion.startLifetime = 0.3f;
						// The speed is radius / lifetime, so particles reach the edge of the kill
						// radius just as they expire.
						pcs.slamExplosion.startSpeed = slamRadius/0.3f;
						pcs.slamExplosion.Play();
					}
					else
					{
						AudioController.Play2dAudio(AudioController.main.slamSmall.RandomElement(),1.0f,false);
					}
					
									
					// Level 5+ slams, and every revive slam, shake the camera and bank dreams
					// within the slam radius.
					if (GameController.main.GetPowerUpLevel(7)>4 || reviveSlam)
					{
						GameController.main.targetPoint.GetComponentInChildren<CameraShakeScript>().Shake();
						
						// Pull Dreams into bank if auto collect dreams is selected
						float dreamRadius = GameController.main.GetPowerUpPower(7);
						
						// The mask restricts the overlap to the Dreams layer only, so other
						// colliders there are ignored.
						int layerMask = 1 << LayerMask.NameToLayer("Dreams");
						Collider[] hitColliders = Physics.OverlapSphere(GameController.main.player.transform.position, dreamRadius,layerMask);
						foreach (Collider col in hitColliders)
						{		
							col.gameObject.GetComponent<PickupDream>().MoveToBank(false);
						}
					}

					// The revive flag lasts exactly one landing.
					reviveSlam = false;
				}
			}
			
			// Update Player Score which is distance travelled
			score = transform.position.x + GameController.main.GetRollbackDistance();
		}
		else
		{
			GameController.globalSpeed = Mathf.Lerp(GameController.globalSpeed,0f,100 * Time.deltaTime);
		}
		
	}
	
	// Emit Trail depending on if in an animation etc
	void LateUpdate()
	{
		if(trailTime < Time.time && swordTA)
		{
			// The sword trail stops only after its deadline has passed and the attack layer is
			// back in its default state. An attack animation still playing keeps it emitting.
			if(animator.GetCurrentAnimatorStateInfo(1).IsName("AttackLayer.Default"))
			{
				swordTA.emit = false;
			}
		}
		
		// The player is pinned to z = -2 every frame. Magnets and revive placement use the same
		// plane.
		transform.position = new Vector3(transform.position.x, transform.position.y, -2f);
		
		// This undoes any root motion the animator applied to its own transform.
		animator.transform.localPosition = Vector3.zero;
		animator.transform.localRotation = Quaternion.identity;
	}
	
	// BOOSTERS -------------------------------------------------------------------------------------------
	public void Dash(Vector2 values)
	{
		pcs.shield.SetActive(true);
		Color newColour = pcs.shield.renderer.material.GetColor("_Color");
		newColour.a = 1;
		pcs.shield.renderer.material.SetColor("_Color",newColour);
		
		// Mission Records
		metricShoesCount++;
		
		dash = true;
		pcs.trailPS.enableEmission = true;
		// values.x is the duration in seconds and values.y is the world-speed multiplier. Dash(3,
		// 13.33) runs at 13.33 × startSpeed for 3 s before easing back.
		dashTime = Time.time + values.x;
		dashSpeedIncrease = values.y;
		
		// Start Audio
		audio.volume = GameController.main.soundVolume;		
		audio.Play();
	}
	
	// FLAME FUN ------------------------------------------------------------------------------------------
	public void Flame(float time)
	{
		// Mission Records
		metricArmorCount++;
		
		// Each call adds one armour level and restarts the timer with the given time. Three calls
		// in a row, as at Start, go straight to level 3.
		_flameLvl++;
		flameTime = Time.time + time;
		
		AchievementController.main.CheckArmourLevel((int)_flameLvl);
		
		// Level 1 creates one shoulder pad per placement and caches their scripts for the later
		// levels and ResetFlame.
		if (_flameLvl == 1)
		{
			//Level One...
			shoulderPads = new ShoulderPadScript[sPadPlacements.Length];
			
			// If armor doesnt exist, create armor!
			for (int i = 0; i < sPadPlacements.Length; i++)
			{
				GameObject temp = (GameObject) Instantiate(shoulderPadObject, sPadPlacements[i].transform.position, sPadPlacements[i].transform.rotation);
				temp.transform.parent = sPadPlacements[i].transform;
				
				// CACHING!!!
				shoulderPads[i] = temp.GetComponent<ShoulderPadScript>();
			}
			
		}
		else if (_flameLvl == 2)
		{
			//Level Two...
			if (!dash) 
			{
				// Dash Shared Usage of Shield - this could be better...
				pcs.shield.SetActive(true);
				Color newColour = pcs.shield.renderer.material.GetColor("_Color");
				newColour.a = 0.5f;
				pcs.shield.renderer.material.SetColor("_Color",newColour);
			}
			for (int i = 0; i < shoulderPads.Length; i++)
			{
				shoulderPads[i].mainRenderer.sharedMaterial = shoulderGold;
				shoulderPads[i].particleSystem.enableEmission = true;
			}
		}
		else if (_flameLvl == 3)
		{
			//Level Three...REVAAAAA
			pcs.shield.SetActive(true);
			Color newColour = pcs.shield.renderer.material.GetColor("_Color");
			newColour.a = 1;
			pcs.shield.renderer.material.SetColor("_Color",newColour);
					
			pcs.flameSphere.enableEmission = true;
			// Level 3 replaces the timer with the level-5 power-up duration and starts a 3× dash
			// for the same time. The dash ends with the armour.
			flameTime = Time.time + GameController.main.GetPowerUpPower(5);
			Dash(new Vector2(GameController.main.GetPowerUpPower(5),3));
			
			// Audio!
			pcs.flameSphere.audio.volume = GameController.main.soundVolume;	
			pcs.flameSphere.audio.Play();
			
			// Add Temp Magnet from Armor Upgade
			if (GameController.main.GetPowerUpLevel(5) > 0)
			{
				// A temporary magnet uses the magnet power of one level lower than the armour
				// upgrade and lasts for the remaining armour time.
				float temporaryMagnet = GameController.main.GetPowerUpPower(1,GameController.main.GetPowerUpLevel(5)-1);
				ActivateMagnet(temporaryMagnet, flameTime-Time.time, true);
			}
		}
	}
	
	// Turn of all the lovely Flame Stuff
	public void ResetFlame()
	{
		if (!dash)
		{
			// Disable Dash Shared Usage of Shield - this could be better...
			pcs.shield.SetActive(false);
		}
	
		if (_flameLvl == 2) 
		{
			// Losing level 2 armour grants 0.1 s of invulnerability, so the hit that removed it
			// cannot kill through Death on the following frames.
			ActivateInvulnerable(0.1f);
		}
		// The level drops straight to zero from any level, and the pads are detached rather than
		// destroyed here.
		_flameLvl=0;
		
		for (int i = 0; i < shoulderPads.Length; i++)
		{
			shoulderPads[i].Detatch();
		}
		shoulderPads = new ShoulderPadScript[0];
		
		pcs.flameSphere.enableEmission = false;
		pcs.flameSphere.transform.audio.Stop();

	}
	
	// Blink effect for armor
	public IEnumerator Blink(Renderer r)
	{
		// The renderer toggles every 0.25 s while under 2 seconds of armour remain. It is always
		// left visible when the loop ends.
		while( _flameLvl > 0 && flameTime - Time.time < 2)
		{
			r.enabled = !r.enabled;
			yield return new WaitForSeconds(0.25f);
		}
		r.enabled = true;
	}
	
	// MAGNET FUN
	public void ActivateMagnet(float radius, float duration, bool forceNew = false)
	{
		// Cleanup old magnet
		if (magnetOld)
		{
			magnetOld.GetComponent<PowerupMagnet>().Deactivate();
		}
		
		// Set New Magnet
		magnetStart = Time.time;
		magnetDuration = duration;
		magnetRadius = radius;
		magnetActive = true;
		
		// Setup Magnet and PS
		if (PowerupMagnet.current && !forceNew)
		{
			// We can just use an existing Magnet, as none are active...
			PowerupMagnet.current.transform.position = new Vector3(transform.position.x, transform.position.y+1.5f, -2);
			PowerupMagnet.current.Activate();
			magnetOld = PowerupMagnet.current.gameObject;
		}
		else
		{	
			if (PowerupMagnet.current)
			{
				// Deactivate old Powerup Magnet
				PowerupMagnet.current.Deactivate();
			}

			// Create New Magnet
			GameObject newMagnet = ObjectPooler.main.GetMagnetInstance();
			
			// Set Position
			newMagnet.transform.position = new Vector3(transform.position.x, transform.position.y+1.5f, -2);
			
			// Activate
			newMagnet.GetComponent<PowerupMagnet>().Activate();
			magnetOld = newMagnet;
		}
		pcs.magnet.SetActive(true);
		pcs.magnet.audio.volume = GameController.main.soundVolume;
		// The visual scale follows the radius; for example, radius 4 gives a scale of (2.5, 5, 5).
		pcs.magnet.transform.localScale = new Vector3(0.5f,1.0f,1)*radius*1.25f;
	}
	
	// Disable Magnet
	public void MagnetReset()
	{
		magnetActive = false;
		
		// Deactivate the current Pickup magnet once it has been collected
		if (PowerupMagnet.current && PowerupMagnet.current.collected) 
		{
			PowerupMagnet.current.Deactivate();
		}
		pcs.magnet.SetActive(false);
		
		if (magnetOld)
		{
			magnetOld.GetComponent<PowerupMagnet>().Deactivate();
		}
	}
	
	// INVULERABILITY
	public void ActivateInvulnerable(float duration, bool stopOnGround = false)
	{
		invulnerableActive = true;
		invulnerableStopOnGround = stopOnGround;
		invulnerableStart = Time.time;
		invulnerableDuration = duration;
		
		Color newColour = pcs.shield.renderer.material.GetColor("_Color");
		newColour.a = 1;
		pcs.shield.renderer.material.SetColor("_Color",newColour);
	}
	
	// INVULERABILITY OFF (to be used with above)
	public void InvulnerableReset()
	{
		
		if (_flameLvl<2 && !dash)
		{
			// If not armoured in anyway then disable forcefield
			pcs.shield.SetActive(false);
		}
		else 
		{
			// Fix Force Field alpha
			Color newColour = pcs.shield.renderer.material.GetColor("_Color");
			
			// After invulnerability ends, the shield returns to full alpha for level 3 or a dash,
			// and to half alpha for level 2.
			if (_flameLvl == 3 || dash)
			{
				newColour.a = 1f;
			}
			else
			{
				newColour.a = 0.5f;
			}
			pcs.shield.renderer.material.SetColor("_Color",newColour);
		}
		
		invulnerableActive = false;
	}
	
	public void ActivatePlayerTrail()
	{
		// Higher slam levels shift the trail colour from white toward red. At level 2, green is
		// 0.8 and blue is 0.6.
		float intensity = 1f-(GameController.main.GetPowerUpLevel(7)*0.1f);
		float reverseIntensity = 1f-(GameController.main.GetPowerUpLevel(7)*0.2f);
		
		Color trailColor = new Color(1,intensity,reverseIntensity,0.5f);
		playerTrail.GetComponent<TrailArc>().colors = new Color[1]{trailColor};
		
		// Create Bounds for Powerup
		Vector3 plTrailPos = transform.position;
		plTrailPos.y -= 2;
		plTrailPos.x += 2;
		GameObject instance = Instantiate(playerTrail, plTrailPos, Quaternion.identity) as GameObject;
		instance.transform.parent = transform;
		
		// Stop old trail
		if(playerArc) playerArc.emit = false;
		playerArc = instance.GetComponent<TrailArc>();	
		playerArc.colors = new Color[1]{trailColor};
	}
	public void ResetPlayerTrail()
	{
		playerArc.emit = false;
	}
	
	// HIT RECIEVER THINGS!!! -----------------------------------------------------------------------------
	public void HitPlayer(string type)
	{	
		// Death runs before the armour reset. At level 2 Death does nothing, and ResetFlame then
		// grants the brief invulnerability.
		Death(type,false);
		if (_flameLvl==2) 
		{	
			ResetFlame();
		}
	}
	void OnControllerColliderHit(ControllerColliderHit hit)
	{		
		// What is out player colliding with?
		if (hit.gameObject.tag == "Dead" && !isDead) 
		{
			// At armour level 3 the enemy is sent the fl3 death method, otherwise none.
			if (_flameLvl==3) 
			{
				hit.gameObject.SendMessage("Death","fl3");
			}
			else 
			{
				hit.gameObject.SendMessage("Death","none");
			}
		}
		
		if (hit.gameObject.tag == "Projectile") 
		{
			// Projectiles are deadly unless shield up...
			hit.gameObject.BroadcastMessage("Death",SendMessageOptions.DontRequireReceiver);
			hit.gameObject.collider.enabled=false;
			
			Death(hit.gameObject.name,false);
			
			if (_flameLvl==2)
			{	
				// Mission Records
				MissionController.main.ArmourHit("none");				
				ResetFlame();
			}
		}
		
		if (hit.gameObject.tag == "Enemy") 
		{	
			// Dashing, level 3 armour or invulnerability kill the enemy on contact instead of the
			// player.
			if(dash || _flameLvl == 3 || invulnerableActive)
			{
				//If moving rapidly, Enemy dies
				hit.gameObject.SendMessage("Death","none");
			}
			else 
			{
				Death(hit.gameObject.name,false);
				if (_flameLvl==2)
				{	
					hit.gameObject.BroadcastMessage("Death","none",SendMessageOptions.DontRequireReceiver);
					hit.gameObject.collider.enabled=false;
					// Mission Records
					MissionController.main.ArmourHit("none");
					ResetFlame();
				}
			}
			
		}
		// Spike
		if (hit.gameObject.tag == "Spike") 
		{
			//Spike Death Sounds
			AudioController.Play2dAudio(AudioController.main.playerSpikeDeath.RandomElement(),1.0f,false);	
			
			// The spike is untagged on first contact so repeated controller hits on the same frame
			// or later cannot trigger it again.
			hit.gameObject.tag = "Untagged";
		
			if (_flameLvl==3 || dash || invulnerableActive)
			{
				hit.gameObject.collider.enabled=false;
			}
			else if (_flameLvl==2)
			{
				hit.gameObject.collider.enabled=false;
				
				// Mission Records
				MissionController.main.ArmourHit("none");
				ResetFlame();
			}
			else 
			{
				Death(hit.gameObject.name,false);
			}
		}
		
		// Hitting Bomb
		if (hit.gameObject.tag == "Bomb") 
		{
			hit.gameObject.BroadcastMessage("Death",SendMessageOptions.DontRequireReceiver);
			hit.gameObject.collider.enabled=false;
			
			Death(hit.gameObject.name,false);
		}
		
		// Grenade
		if (hit.gameObject.tag == "Grenade") 
		{
			hit.gameObject.BroadcastMessage("Death",SendMessageOptions.DontRequireReceiver);
			hit.gameObject.collider.enabled=false;
			
			Death(hit.gameObject.name,false);
			if (_flameLvl==2)
			{	
				// Mission Records
				MissionController.main.ArmourHit("none");
				ResetFlame();
			}
		}
		
		if (hit.gameObject.tag == "Wall" && !isDead) 
		{	
			metricWallsHit++;
			// Wall Breaking SFX if Destroyed..
			AudioController.Play2dAudio(AudioController.main.playerWallBreak.RandomElement(),1.0f,false);
			
			// Destroy Wall
			hit.transform.parent.BroadcastMessage("Break",transform.position);
			
			// Mission Records - Hitting Walls in general
			MissionController.main.WallHit((int)_flameLvl);
			
			// If player isn't already stunned, isn't dashing and doesn't have armor, stun him
			if(_flameLvl == 0 && !stunned && !dash && !GameController.main.suitWallBurst)
			{
				stunned = true;
				pcs.daze.enabled = true;
				stunTime = Time.time + stunAmount;
				
				// Player Stunned SFX
				AudioController.Play2dAudio(AudioController.main.playerWallHit.RandomElement(),1.0f,false);
				
				pcs.daze.audio.volume = GameController.main.soundVolume;	
				pcs.daze.audio.Play();
			}
			else if (_flameLvl!=3 && !dash && !invulnerableActive &&!GameController.main.suitWallBurst) 
			{
				// Mission Records
				MissionController.main.ArmourHit("none");
				ResetFlame();
			}
		}
	}

	// Enemies Actually Enter this Collider
	void OnTriggerEnter(Collider collision)
	{
		
		// On entering the trigger, level 3 armour, a dash or a slam kills the contact, checked in
		// that order.
		if (collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "Dead" || collision.gameObject.tag == "Projectile")
		{	
			// Player is alive
			if (!isDead) 
			{
				// Flame fun
				if (_flameLvl==3) 
				{
					Attack(collision.gameObject,"fl3");
				}
				// Dash Fun
				else if (dash) 
				{
					Attack(collision.gameObject,"none");
				}
				// Ground Slam Fun revive God Mode Aftermath!
				else if(groundSlam == true)
				{
					if(reviveSlam)
					{
						Attack(collision.gameObject,"none");
					}
					else
					{
						Attack(collision.gameObject,"gs");
					}
					// A slammed target is made a trigger so the controller passes through it
					// instead of being blocked.
					collision.gameObject.collider.isTrigger = true;
				}
			}
		}
	}
	
	// Enemies Colliding whilst in Collider
	void OnTriggerStay(Collider collision)
	{
		// Sword contacts count only within attackCooldown seconds after the last attack.
		if(attackTime + attackCooldown > Time.time)
		{	
			// Stones
			if (collision.gameObject.tag == "Enemy") 
			{
				Attack(collision.gameObject,"none");		
				//Sword Hit
				AudioController.Play2dAudio(AudioController.main.playerSwordHit.RandomElement(),0.5f,false);				
			}
			
			// Bombs
			if (collision.gameObject.tag == "Bomb") 
			{
				//Sword Hit
				AudioController.Play2dAudio(AudioController.main.playerSwordHit.RandomElement(),0.5f,false);
				collision.gameObject.SendMessage("Deflect",SendMessageOptions.DontRequireReceiver);
			}
			
			// Grenade
			if (collision.gameObject.tag == "Grenade") 
			{
				//Sword Hit
				AudioController.Play2dAudio(AudioController.main.playerSwordHit.RandomElement(),0.5f,false);
				collision.gameObject.SendMessage("Deflect",SendMessageOptions.DontRequireReceiver);
			}
			
			// Projectile 
			if (collision.gameObject.tag == "Projectile" && GameController.main.GetPowerUpLevel(6)>=1)
			{
				metricDeflectCount++;
				
				// Deflect!
				if (GameController.main.GetPowerUpLevel(6)==3)
				{
					Vector3 random = new Vector3(Random.Range(1f,2f),Random.Range(-2f,2f),0);
					Projectile p = collision.transform.GetComponent<Projectile>();
					p.Redirect(random,50f);
					Attack(null,"none");
				}
				// Reflect!
				else if (GameController.main.GetPowerUpLevel(6)==4)
				{
					Projectile p = collision.transform.GetComponent<Projectile>();
					p.Redirect(-p.direction, 50f);
					Attack(null,"none");
				}
				else if (GameController.main.GetPowerUpLevel(6)==5)
				{				
					// Absorb Projectile!
					Attack(collision.gameObject,"none");
					
					// REVERSE ALL ENEMY PROJECTILES!!!!
					GameObject[] enemyProj = GameObject.FindGameObjectsWithTag("Projectile");
					foreach (GameObject proj in enemyProj)
					{
						proj.SendMessage("Death","none",SendMessageOptions.DontRequireReceiver);
					}
					
					// Shoot Flies at Enemies
					GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
					foreach (GameObject thisEnemy in enemies)
					{
						GameObject newProj = (GameObject) Instantiate(projectile,collision.transform.position, Quaternion.identity);
						Projectile proj = newProj.GetComponent<Projectile>();
						proj.Redirect(thisEnemy.transform.position + Vector3.up - collision.transform.position,70);
					}
				}
				else
				{
					Attack(collision.gameObject,"none");
				}
				
				//Sword Hit
				AudioController.Play2dAudio(AudioController.main.playerSwordHit.RandomElement(),0.5f,false);
			}
			// Destroy Walls Nao!!!
			if (collision.gameObject.tag == "Wall" && GameController.main.GetPowerUpLevel(6)>=2)
			{
				
				metricWallsDestroyed++;
				
				// Destroy Wall
				collision.transform.parent.BroadcastMessage("Break",transform.position);
				
				//Sword Hit
				AudioController.Play2dAudio(AudioController.main.playerSwordHit.RandomElement(),0.5f,false);
				AudioController.Play2dAudio(AudioController.main.playerWallBreak.RandomElement(),1.0f,false);
				
			}
		}
	}

	// allows us to delay enemies killss a bit if they should die...
	public IEnumerator EnemyDeath(GameObject enemy, string enemyDeathMethod)
	{
		// The short delay lets the swing and trail play before the enemy reacts.
		yield return new WaitForSeconds(0.1f);
		enemy.SendMessage("Death",enemyDeathMethod,SendMessageOptions.DontRequireReceiver);
		enemyDeathMethod = "none";
	}
	
	// ATTACKING
	public void Attack(GameObject enemy, string enemyDeathMethod, bool sound = true)
	{
		// If attacking a real enemy...
		if(enemy && enemy.tag != "Dead")
		{
			enemiesKilled++;
			metricAttackHitCount++;
			
			// Mission Records - Attack and Enemy Stuff when hitting an enemy.
			if (enemyDeathMethod=="gs")
			{
				metricSlamAttackKills++;
				MissionController.main.EnemyKilled("Enemy","MeteorSlam");
				
			}
			else
			{
				MissionController.main.EnemyKilled("none","none");
			}
		}
		
		if(enemy) enemy.tag = "Dead";
		
		// Swing the sword!
		if (!groundSlam)
		{
			animator.SetBool("Attacking",true);
			
			trailTime = Time.time + 0.05f;
			
			// Swing the sword!
			AudioController.Play2dAudio(AudioController.main.playerSwordSwing.RandomElement(),0.5f,false);
			
			// Reset Sword Slash Trail
			GameObject instance = Instantiate(swordTrail,swordScript.trailPosition.transform.position, Quaternion.identity) as GameObject;
			instance.transform.parent = swordScript.transform;
			if(swordTA) swordTA.emit = false;
			swordTA = instance.GetComponent<TrailArc>();
		}
		
		animator.SetInteger("Run",UnityEngine.Random.Range(0,3));
		
		// Enemy Death if not instakill...
		if(enemy) StartCoroutine(EnemyDeath(enemy.gameObject, enemyDeathMethod));
	}
	
	// PLAYER DEATH
	public void Death(string deathtype = "null", bool force = false)
	{
		// Kill Player
		if ((_flameLvl<2 && !isDead && !dash && !invulnerableActive) || force)
		{
			MagnetReset();
			
			if (deathtype.Contains("Proj")) 
			{
				AchievementController.main.AddCumulativeDeath();
			}
			// The stun state is recorded before being cleared at the end of this method.
			metricDazedDeath = stunned;
			isDead = true;
			// Setting dashTime to now makes every "dash over" check pass from this point.
			dashTime = Time.time;
			
			pcs.trailPS.enableEmission = false;
			
			// Armor Has Ended
			ResetFlame();
			
			// Ye died eh?
			mainRenderer.material = deathMat;	
			
			// Turn Off Animator
			animator.enabled = false;
			
			// Mission Records
			MissionController.main.Death(deathtype);
			
			// Player Death SFX
			AudioController.Play3dAudio(AudioController.main.playerDying.RandomElement(),audioSourceDeath,1.0f);

			// Turn ON Ragdolls
			foreach (Rigidbody ragdoll in ragdolls)
			{
				ragdoll.isKinematic = false;
				ragdoll.collider.isTrigger = false;
			}
			
			swordRagdoll.isKinematic = false;
			swordRagdoll.collider.isTrigger = false;

			if(swordScript)
			{
				swordScript.transform.parent = null;
				swordScript.rigidbody.AddForceAtPosition(new Vector3(Random.value+1f,Random.value,-Random.value+0.2f) * 4000,GameController.main.player.transform.position);
			}
			
			// End Player Swing
			if(swordTA) swordTA.emit = false;
					
			// The score is truncated to an int before it is compared with the high score.
			endScore = (int) score;
			
			// Check High Score
			if (GameController.main.highestScore < endScore) 
			{
				GameController.main.highestScore = endScore;
			}
			
			// Check Total Boss Count
			if(metricBossKills > 0)
			{
				GameController.main.totalBossKills+=metricBossKills;
			}
			
			// Check Enemy Kills
			if (metricAttackHitCount>0) 
			{
				GameController.main.totalKills+=metricAttackHitCount;
			}

			// Post the records to the leaderboards
			if (GPGPControllerScript.main != null)
			{
				GPGPControllerScript.main.PostHighScore(GameController.main.highestScore, GPGPControllerScript.LeaderBoard.LONGESTRUN);
				GPGPControllerScript.main.PostHighScore(GameController.main.totalKills, GPGPControllerScript.LeaderBoard.MOSTKILLS);
				GPGPControllerScript.main.PostHighScore(GameController.main.totalBossKills, GPGPControllerScript.LeaderBoard.MOSTBOSSES);
			}

			// Stuned Sound DEAD
			stunned = false;
			pcs.daze.enabled = false;
			pcs.daze.audio.Stop();
		}
	}
	
	// DREAMS AND SCORE UP
	public void AddDreams (int amount = 1)
	{
		pickupCount += amount;
		
		// Mission Records forthis run
		GameController.main.totalDreams += amount;
		
		// Achived Cumulative Progress
		AchievementController.main.AddCumulativeDreams(amount);
	}
	
	// Start Game
	public void Restart()
	{			
		// Stop time
		GameController.globalSpeed = 0;

		rigidbody.freezeRotation = true;
		rigidbody.useGravity = false;
		
		Application.LoadLevel (Application.loadedLevelName); 
	}
	
	public void _ReviveSlam()
	{		
		// The player is dropped from y = 22, the same as the default maxHeight clamp.
		transform.position = new Vector3(transform.position.x, 22f, -2);
		
		//Player Trail
		ActivatePlayerTrail();
		
		moveDirection.y = -60;
		jumpCount = maxJumpCount;
		
		groundSlam = true;
		reviveSlam = true;
		
		animator.SetBool("GroundSlam",true);
		trailTime = Time.time+0.01f;
						
		// Reset Sword Slash Trail
		GameObject instance = Instantiate(swordTrail,swordScript.trailPosition.transform.position, Quaternion.identity) as GameObject;
		instance.transform.parent = swordScript.transform;
		if(swordTA) swordTA.emit = false;
		swordTA = instance.GetComponent<TrailArc>();	
		
		// Two seconds of invulnerability cover the fall from revive height.
		ActivateInvulnerable(2f);
						
		pcs.slamFX.SetActive(true);
		pcs.slamFX.GetComponent<SlamEffectScript>().level = GameController.main.GetPowerUpLevel(7);
	}
}
