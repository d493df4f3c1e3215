// The host's scene code: builds each scene as the engine would load it from the game's scene files, with
// the objects the game's code looks up, the components it expects on them and a value for each
// inspector field it reads. The item catalogue and the boosts come from the game's data files
// (src/Data); missing art is blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EngineStandIn;
using UnityEngine;

public static class Scenes
{
	/// <summary>Where MenuGUI asks the time of day; the host points it at the time server stand-in.</summary>
	public static string TimeServerUrl;

	/// <summary>
	/// Number of areas: the run gets one background and one platform texture per area, and
	/// AudioController one music and one ambience clip per area, so all four arrays have five
	/// entries.
	/// </summary>
	const int Areas = 5;

	/// <summary>Loads scene 0, as the engine does at launch.</summary>
	public static void Start() { Engine.Start(Build, "MainMenu", "Game"); }

	/// <summary>
	/// Called with the index of each scene being built. It first adds the parts every scene has:
	/// audio, the customize controller, the two prefabs registered under fixed names and the
	/// gear-set manager. Then level 0 adds the main menu and any other level the run. Customize
	/// comes before CustomizeCamera and Run because both read its skins and models.
	/// </summary>
	static void Build(int level)
	{
		// The persistent controllers come from the first scene and survive the others.
		bool first = GameController.main == null;
		if (first)
		{
			Object("MissionController").AddComponent<MissionController>();
			Object("AchievementController").AddComponent<AchievementController>();
		}
		Audio();
		CustomizeController customize = Customize();
		Engine.Register("PlayerComponents", PlayerComponents());
		Engine.Register("CustomizeCamera", CustomizeCamera(customize));
		if (first)
		{
			GameController game = Object("GameController").AddComponent<GameController>();
			// The boosts are written into fields of this one GameController, so they are loaded
			// only together with it.
			Boosts(game);
			Object("GPGPController").AddComponent<GPGPControllerScript>();
			Object("AdAnalyticsController").AddComponent<AdAnalyticsController>();
		}
		Object("GearSetManager").AddComponent<GearSetManager>();
		if (level == 0) MainMenu();
		else Run(customize);
	}

	static void MainMenu()
	{
		MenuGUI menu = Object("MenuGUI").AddComponent<MenuGUI>();
		menu.menu = MenuGUI.Menus.Main;
		// With no host URL, the menu keeps its own value for the field.
		if (TimeServerUrl != null) menu.timeServerUrl = TimeServerUrl;
		// In the menu the camera has no parent; in the run it is a child of the Target Point.
		GameObject camera = Object("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();
	}

	static void Run(CustomizeController customize)
	{
		Pooler();
		GameObject target = Object("Target Point");
		target.AddComponent<TargetPointScript>();
		GameObject camera = Object("Main Camera", target, "MainCamera");
		// The player keeps to the point 80 % across the screen, which this camera maps 13.86 units to
		// its left: so the player runs level with the Target Point and starts at distance 0.
		camera.transform.localPosition = new Vector3(13.86f, 6, -30);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraScript>();
		Object("Shake", camera).AddComponent<CameraShakeScript>();

		PlatformControllerScript platforms = Object("PlatformControllerObject", target).AddComponent<PlatformControllerScript>();
		platforms.transform.localPosition = new Vector3(60, 0, -2);
		// Eleven formations. Formation i has 3 + i % 4 points spaced 2 units apart along x, and
		// when i is a multiple of 3 they zigzag between y = 0 and 1. For example, formation 3 has
		// 6 points at x = 0, 2 … 10 with y = 0, 1, 0, 1, 0, 1, and formation 1 has 4 points, all
		// at y = 0.
		platforms.formations = Enumerable.Range(0, 11).Select(i => new PlatformControllerScript.Formation
		{
			name = "Formation" + i,
			position = Enumerable.Range(0, 3 + i % 4).Select(k => new Vector2(2 * k, i % 3 == 0 ? k % 2 : 0)).ToArray()
		}).ToArray();
		platforms.dreamColourMats = Enumerable.Range(0, 6).Select(i => Engine.Blank<Material>("Dream colour " + i)).ToArray();

		// The ground the run starts on: its top is at y = 0, and it moves with the Target Point.
		GameObject bottom = Object("Bottom Platform", target);
		bottom.transform.localPosition = new Vector3(0, -0.5f, -2);
		// 300 wide and centred on the Target Point, so it reaches 150 units to either side of it;
		// its depth of 4 matches the pool's platforms.
		bottom.transform.localScale = new Vector3(300, 1, 4);
		bottom.AddComponent<Collider>();
		bottom.AddComponent<MeshRenderer>().sharedMaterial = Engine.Blank<Material>("Bottom platform");
		bottom.AddComponent<ScrollingTexture>();
		AreaController area = Object("AreaController", target).AddComponent<AreaController>();
		area.transitionPiece = Prefab("Transition Piece", g => { });
		area.backgrounds = Enumerable.Range(0, Areas).Select(i => Object("Background " + i)).ToArray();
		// Only the first area's background starts active.
		foreach (GameObject background in area.backgrounds.Skip(1)) background.SetActive(false);
		area.platformMaterials = new[] { Engine.Blank<Material>("Platform") };
		// The cast makes Select yield Texture, so ToArray builds the Texture[] the field holds
		// rather than a Texture2D[].
		area.areaPlatformTexs = Enumerable.Range(0, Areas).Select(i => (Texture)Engine.Blank<Texture2D>("Area platform " + i)).ToArray();
		// The MeshRenderer added to the ground above.
		area.botPlatformRenderer = bottom.renderer;
		area.botPlatformMat1 = Engine.Blank<Material>("Bottom platform 1");
		area.botPlatformMat2 = Engine.Blank<Material>("Bottom platform 2");

		BossController boss = Object("BossController", target).AddComponent<BossController>();
		boss.transform.localPosition = new Vector3(0, 0, -2);
		// The boss's ground sits 1 unit below the BossController and carries its own collider.
		boss.ground = Object("Ground", boss.gameObject);
		boss.ground.transform.localPosition = new Vector3(0, -1, 0);
		boss.ground.AddComponent<Collider>();

		// The player is the picked model's player prefab, so the scene starts with the right body.
		customize.currentModel = GameController.main.modelPicked;
		// The models list is filled from the catalogue's model lines, so modelPicked must be below
		// their count. The instance is placed at z = -2, the z the ground, the platform controller
		// and the boss also get relative to the Target Point.
		UnityEngine.Object.Instantiate(customize.models[GameController.main.modelPicked].prefabs[0], new Vector3(0, 0, -2), Quaternion.identity);

		MenuGUI menu = Object("MenuGUI").AddComponent<MenuGUI>();
		menu.menu = MenuGUI.Menus.InGame;
		Object("FloatingTextController").AddComponent<FloatingTextController>();
	}

	// The pool of everything the run spawns. Names carry the words MissionController.Death matches
	// ("Spike", "Cone", "Proj").
	static void Pooler()
	{
		ObjectPooler pool = Object("ObjectPooler").AddComponent<ObjectPooler>();
		pool.projectilePrefab = ProjectilePrefab("Proj");
		pool.bossProjectilePrefab = ProjectilePrefab("Boss Proj");
		pool.smallPlatformPrefab = new[] { Platform("Small Platform", 12) };
		pool.medPlatformPrefab = new[] { Platform("Medium Platform", 24) };
		pool.largePlatformPrefab = new[] { Platform("Large Platform", 40) };
		pool.spikePrefab = new[] { Prefab("Spike", g => Solid(g, "Spike").AddComponent<SpikeScript>()) };
		pool.spikeFieldPrefab = Prefab("Spike Field", g => Solid(g, "Spike").AddComponent<SpikeScript>());
		pool.enemyPrefab = Prefab("Cone Trooper", g =>
		{
			Solid(g, "Enemy").AddComponent<Rigidbody>().isKinematic = true;
			g.AddComponent<Animation>();
			g.AddComponent<AudioSource>();
			EnemyScript enemy = g.AddComponent<EnemyScript>();
			enemy.rangedEnemy = true;
			enemy.projectilePoint = Object("Projectile Point", g);
			enemy.gunWarmup = Object("Gun Warmup", g).AddComponent<ParticleSystem>();
			enemy.waistPivot = Object("Waist", g);
			enemy.audioSourceShoot = Object("Shoot Audio", g).AddComponent<AudioSource>();
			enemy.audioSourceDeath = Object("Death Audio", g).AddComponent<AudioSource>();
			enemy.ragdolls = Ragdolls(g);
		});
		pool.smallDreamPrefab = Dream("Dream", false);
		pool.largeDreamPrefab = Dream("Large Dream", true);
		pool.magnetPrefab = Prefab("Magnet", g => Solid(g, "Pickup").AddComponent<PowerupMagnet>().antennaPS = Object("Antenna", g));
		pool.dashPrefab = Prefab("Dash", g => { Solid(g, null).AddComponent<AudioSource>(); g.AddComponent<PowerupDash>(); });
		pool.flamePrefab = Prefab("Armour", g => Solid(g, null).AddComponent<PowerupFlame>());
		// Crate and barrel are built alike; only their names differ.
		pool.cratePrefab = Prefab("Spike Crate", g => { Solid(g, "Spike").AddComponent<Rigidbody>(); g.AddComponent<ThrowableScript>(); });
		pool.barrelPrefab = Prefab("Spike Barrel", g => { Solid(g, "Spike").AddComponent<Rigidbody>(); g.AddComponent<ThrowableScript>(); });
		// Each Explosion() call makes a separate prefab, so the bomb, the grenade, each projectile
		// prefab and each boss get their own rather than sharing one.
		pool.bombPrefab = Prefab("Bomb", g => Solid(g, "Bomb").AddComponent<BombScript>().explosion = Explosion());
		pool.grenadePrefab = Prefab("Grenade", g =>
		{
			Solid(g, "Grenade").AddComponent<Rigidbody>();
			g.AddComponent<MeshRenderer>().sharedMaterial = Engine.Blank<Material>("Grenade");
			g.AddComponent<GrenadeScript>().explosion = Explosion();
		});
		pool.wallPrefab = Prefab("Wall", g =>
		{
			// The wall is three bricks stacked at local y = 0, 1 and 2, each with its own Wall
			// tag, collider, kinematic body and WallScript.
			for (int i = 0; i < 3; i++)
			{
				GameObject brick = Object("Brick " + i, g);
				brick.transform.localPosition = new Vector3(0, i, 0);
				Solid(brick, "Wall").AddComponent<Rigidbody>().isKinematic = true;
				brick.AddComponent<WallScript>();
			}
		});
		pool.bossCargoShipPrefab = Prefab("Cargo Ship", g =>
		{
			BossCargoShipScript ship = Boss(g).AddComponent<BossCargoShipScript>();
			ship.sparkTrail = Prefab("Spark Trail", t => { });
			ship.explosion = Explosion();
			ship.coneTrooper1 = BossTrooper(g, "Cone Trooper");
			ship.coneTrooper1.AddComponent<Animation>();
		});
		pool.bossMachineGunPrefab = Prefab("Machine Gun", g =>
		{
			BossMachineGunScript gun = Boss(g).AddComponent<BossMachineGunScript>();
			gun.sparkTrail = Prefab("Spark Trail", t => { });
			gun.explosion = Explosion();
			gun.gun = Object("Gun", g);
			gun.coneTrooper = BossTrooper(g, "Cone Gunner");
			gun.coneTrooper2 = BossTrooper(g, "Cone Trooper");
			gun.coneTrooper2.AddComponent<Animation>();
		});
		// Crates are never taken back into the pool, so a run with several cargo-ship fights needs many.
		pool.projectileInstanceCount = 15;
		pool.crateInstanceCount = 60;
	}

	/// <summary>
	/// Sets the tag only when one is given (null leaves the object's own tag) and adds a collider.
	/// It returns the same object so a component can be chained on.
	/// </summary>
	static GameObject Solid(GameObject g, string tag)
	{
		if (tag != null) g.tag = tag;
		g.AddComponent<Collider>();
		return g;
	}

	static GameObject Platform(string name, float width)
	{
		return Prefab(name, g =>
		{
			// Width goes into the x scale: 12, 24 or 40 for small, medium and large. Height 2 and
			// depth 4 are shared by all three sizes.
			g.transform.localScale = new Vector3(width, 2, 4);
			Solid(g, null).AddComponent<PlatformScript>();
			g.AddComponent<MeshRenderer>().sharedMaterial = Engine.Blank<Material>("Platform");
		});
	}

	static GameObject ProjectilePrefab(string name)
	{
		// Every projectile prefab, the player's included, is tagged Projectile and gets its own
		// explosion prefab.
		return Prefab(name, g => Solid(g, "Projectile").AddComponent<Projectile>().explosion = Explosion());
	}

	static GameObject Explosion()
	{
		return Prefab("Explosion", g => { g.AddComponent<AudioSource>(); g.AddComponent<Detonator>(); });
	}

	static GameObject Dream(string name, bool large)
	{
		return Prefab(name, g =>
		{
			Solid(g, "Pickup").AddComponent<ParticleSystem>();
			// Dreams get their own layer, distinct from the Player layer set in Player.
			Engine.SetLayer(g, "Dreams");
			PickupDream dream = g.AddComponent<PickupDream>();
			dream.largeDream = large;
			dream.spin = Object("Spin", g).transform;
			dream.meshRenderer = dream.spin.gameObject.AddComponent<MeshRenderer>();
			dream.meshRenderer.sharedMaterial = Engine.Blank<Material>("Dream");
			dream.pLight = Object("Light", g).AddComponent<Light>();
		});
	}

	/// <summary>
	/// Two parts in fixed order, torso then legs, each with a collider and a rigidbody. Player
	/// relies on that order when it places them.
	/// </summary>
	static Rigidbody[] Ragdolls(GameObject g)
	{
		return new[] { "Ragdoll Torso", "Ragdoll Legs" }.Select(n =>
		{
			GameObject r = Object(n, g);
			r.AddComponent<Collider>();
			return r.AddComponent<Rigidbody>();
		}).ToArray();
	}

	/// <summary>
	/// Shared base of both boss prefabs: Enemy tag, collider, audio source and particle system on
	/// the root. It returns the root so the boss script can be added to it.
	/// </summary>
	static GameObject Boss(GameObject g)
	{
		Solid(g, "Enemy").AddComponent<AudioSource>();
		g.AddComponent<ParticleSystem>();
		return g;
	}

	/// <summary>
	/// A trooper riding a boss. It is a child of the boss root and untagged, unlike the pool's Cone
	/// Trooper, and has a kinematic body and an EnemyMachineGunScript instead of EnemyScript.
	/// </summary>
	static GameObject BossTrooper(GameObject boss, string name)
	{
		GameObject g = Object(name, boss);
		Solid(g, null).AddComponent<Rigidbody>().isKinematic = true;
		g.AddComponent<AudioSource>();
		EnemyMachineGunScript trooper = g.AddComponent<EnemyMachineGunScript>();
		trooper.waistPivot = Object("Waist", g);
		trooper.audioSourceDeath = Object("Death Audio", g).AddComponent<AudioSource>();
		trooper.ragdolls = Ragdolls(g);
		return g;
	}

	// ---- the controllers' data ----

	static void Audio()
	{
		AudioController audio = Object("AudioController").AddComponent<AudioController>();
		// One music and one ambience entry per area, all with the same second argument of 0.5.
		audio.music = Enumerable.Range(0, Areas).Select(i => new AudioObject(Engine.Blank<AudioClip>("Music " + i), 0.5f)).ToArray();
		audio.background = Enumerable.Range(0, Areas).Select(i => new AudioObject(Engine.Blank<AudioClip>("Ambience " + i), 0.5f)).ToArray();
		// One blank clip in every sound bank.
		foreach (FieldInfo bank in typeof(AudioController).GetFields().Where(f => f.FieldType == typeof(AudioClip[])))
			bank.SetValue(audio, new[] { Engine.Blank<AudioClip>(bank.Name) });
	}

	static void Boosts(GameController game)
	{
		// Each line reads: GameController field name, boost name, price. A first word that names
		// no public field makes GetField return null and SetValue throw, and a line of fewer than
		// three words throws on indexing.
		foreach (string[] line in Data("Boosts.txt"))
			typeof(GameController).GetField(line[0]).SetValue(game, new GameController.Boost { name = line[1], price = int.Parse(line[2]) });
	}

	// Data/Catalogue.txt: list, ID, price, currency, set, model, unlocked.
	static CustomizeController Customize()
	{
		CustomizeController customize = Object("CustomizeController").AddComponent<CustomizeController>();
		customize.playerMainSkin = new[] { Engine.Blank<Material>("Body 0"), Engine.Blank<Material>("Body 1") };
		customize.playerAccessorySkin = new[] { Engine.Blank<Material>("Limbs 0"), Engine.Blank<Material>("Limbs 1") };
		// One Skins list per model, indexed by the model number.
		customize.skins = Enumerable.Range(0, 2).Select(m => new CustomizeController.Skins { name = "Model " + m }).ToList();
		foreach (string[] line in Data("Catalogue.txt"))
		{
			string list = line[0];
			// Any list whose name starts with skin becomes a CustomizeSkin, with body and limb
			// textures named after its ID; every other list becomes a CustomizeItem.
			CustomizeController.CustomizeObject item = list.StartsWith("skin")
				? new CustomizeController.CustomizeSkin { skinBody = Engine.Blank<Texture2D>("Body " + line[1]), skinLimbs = Engine.Blank<Texture2D>("Limbs " + line[1]) }
				: new CustomizeController.CustomizeItem();
			item.ID = int.Parse(line[1]);
			item.name = "Item." + line[1];
			item.price = int.Parse(line[2]);
			// Only the exact words gems and yes count here and below; any other value gives false.
			item.UsesGems = line[3] == "gems";
			item.set = int.Parse(line[4]);
			item.model = int.Parse(line[5]);
			item.unlocked = line[6] == "yes";
			// Null for skins; only the gear cases below use it.
			CustomizeController.CustomizeItem gear = item as CustomizeController.CustomizeItem;
			switch (list)
			{
				case "hat": customize.hats.Add(Gear(gear)); break;
				case "arm": customize.armings.Add(Gear(gear)); break;
				case "leg": customize.leggings.Add(Gear(gear)); break;
				case "sword": customize.swords.Add(Sword(gear)); break;
				// The model number is the models count before the Add, so the first model line
				// builds Player 0 and the second Player 1. That number indexes the two-entry skin
				// material arrays.
				case "model": gear.prefabs[0] = Player(customize.models.Count, customize, false); customize.models.Add(gear); break;
				// Skins go to the list picked by the fifth character of the list name: skin1 gives
				// list[4] - '0' = 1, so skins[1]. A name starting with skin needs a digit 0 or 1
				// there. A list of any other name that matches none of the cases above is a
				// CustomizeItem, and the cast throws.
				default: customize.skins[list[4] - '0'].skins.Add((CustomizeController.CustomizeSkin)item); break;
			}
		}
		return customize;
	}

	static CustomizeController.CustomizeItem Gear(CustomizeController.CustomizeItem item)
	{
		// The gear's prefab is an empty object with a mesh renderer, named by its ID.
		item.prefabs[0] = Prefab("Item " + item.ID, g => g.AddComponent<MeshRenderer>());
		return item;
	}

	static CustomizeController.CustomizeItem Sword(CustomizeController.CustomizeItem item)
	{
		item.prefabs[0] = Prefab("Sword " + item.ID, g =>
		{
			g.tag = "Sword";
			g.AddComponent<SwordScript>().trailPosition = Object("Trail Position", g);
			g.AddComponent<Rigidbody>();
			g.AddComponent<Collider>();
		});
		return item;
	}

	static IEnumerable<string[]> Data(string file)
	{
		// Reads from the Data folder next to the program. A line is dropped when it is blank or
		// starts with # in its first column. The rest are split on runs of spaces, so extra spaces
		// between columns are ignored.
		return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", file))
			.Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries));
	}

	// ---- prefabs ----

	// The player of one model. In the customize preview its PlayerControl is off: there it only
	// carries the bones the gear is put on.
	static GameObject Player(int model, CustomizeController customize, bool preview)
	{
		return Prefab(preview ? "Preview " + model : "Player " + model, g =>
		{
			g.tag = "Player";
			Engine.SetLayer(g, "Player");
			g.AddComponent<CharacterController>();
			g.AddComponent<Rigidbody>();
			g.AddComponent<AudioSource>();
			PlayerControl player = g.AddComponent<PlayerControl>();
			player.enabled = !preview;
			GameObject body = Object("Body", g);
			player.animator = body.AddComponent<Animator>();
			player.mainRenderer = body.AddComponent<MeshRenderer>();
			// Two materials, main then accessory, taken by model index from the two-entry arrays
			// set in Customize.
			player.mainRenderer.sharedMaterials = new[] { customize.playerMainSkin[model], customize.playerAccessorySkin[model] };
			player.deathMat = Engine.Blank<Material>("Death");
			player.customizePlaces = new PlayerControl.CustomizePlaces
			{
				Hat = Object("Hat", body), ArmL = Object("ArmL", body), ArmR = Object("ArmR", body),
				LegL = Object("LegL", body), LegR = Object("LegR", body), Sword = Object("Sword", body)
			};
			player.sPadPlacements = new[] { Object("Pad L", body), Object("Pad R", body) };
			player.ragdolls = Ragdolls(body);
			// The body's parts stand above the feet and, like the body, are on the player's layer:
			// dreams are picked up where they touch it (PickupDream's CheckSphere).
			for (int i = 0; i < player.ragdolls.Length; i++)
			{
				// The torso (i = 0) stands at y = 1.4 and the legs (i = 1) at y = 0.6, relative to
				// the body.
				player.ragdolls[i].transform.localPosition = new Vector3(0, 1.4f - 0.8f * i, 0);
				Engine.SetLayer(player.ragdolls[i].gameObject, "Player");
			}
			// The aim point is nested under its own pivot, which is a child of the root.
			player.enemyAimPos = Object("Aim Point", Object("Aim Pivot", g));
			player.audioSourceDeath = Object("Death Audio", g).AddComponent<AudioSource>();
			player.swordTrail = Prefab("Sword Trail", t => t.AddComponent<TrailArc>());
			player.playerTrail = Prefab("Player Trail", t => t.AddComponent<TrailArc>());
			player.shoulderGold = Engine.Blank<Material>("Gold");
			player.shoulderPadObject = Prefab("Shoulder Pad", p =>
			{
				p.AddComponent<ShoulderPadScript>().mainRenderer = p.AddComponent<MeshRenderer>();
				p.AddComponent<Collider>();
				p.AddComponent<Rigidbody>();
				p.AddComponent<ParticleSystem>();
			});
			player.projectile = ProjectilePrefab("Player Proj");
		});
	}

	/// <summary>
	/// Built for every scene and registered in Build under the name PlayerComponents; the script's
	/// fields point at its children.
	/// </summary>
	static GameObject PlayerComponents()
	{
		return Prefab("PlayerComponents", g =>
		{
			PlayerComponentsScript pcs = g.AddComponent<PlayerComponentsScript>();
			pcs.jumpDust = Object("Jump Dust", g).AddComponent<ParticleSystem>();
			pcs.trailPS = Object("Trail", g).AddComponent<ParticleSystem>();
			pcs.slamExplosion = Object("Slam Explosion", g).AddComponent<ParticleSystem>();
			GameObject daze = Object("Daze", g);
			pcs.daze = daze.AddComponent<ParticleRenderer>();
			// The daze particles' renderer starts switched off.
			pcs.daze.enabled = false;
			daze.AddComponent<AudioSource>();
			GameObject flame = Object("Flame Sphere", g);
			pcs.flameSphere = flame.AddComponent<ParticleSystem>();
			flame.AddComponent<AudioSource>();
			pcs.shield = Object("Shield", g);
			pcs.shield.AddComponent<MeshRenderer>().sharedMaterial = Engine.Blank<Material>("Shield");
			pcs.slamFX = Object("Slam FX", g);
			pcs.slamFX.AddComponent<MeshRenderer>().sharedMaterial = Engine.Blank<Material>("Slam");
			pcs.slamFX.AddComponent<SlamEffectScript>();
			pcs.magnet = Object("Magnet", g);
			pcs.magnet.AddComponent<AudioSource>();
		});
	}

	// The customize screen's camera rig, with one preview player per model.
	static GameObject CustomizeCamera(CustomizeController customize)
	{
		return Prefab("CustomizeCamera", g =>
		{
			CustomizeScene scene = g.AddComponent<CustomizeScene>();
			scene.sceneCamera = Object("Camera", g).AddComponent<Camera>();
			// Preview players for models 0 and 1, parented to the rig and left inactive.
			scene.models = Enumerable.Range(0, 2).Select(m =>
			{
				GameObject model = Player(m, customize, true);
				model.transform.parent = g.transform;
				model.SetActive(false);
				return model;
			}).ToArray();
		});
	}

	// ---- helpers ----

	static GameObject Object(string name, GameObject parent = null, string tag = null)
	{
		// A plain object, parented and tagged only when those are given. It gets no position, so
		// callers set localPosition afterwards.
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		if (tag != null) g.tag = tag;
		return g;
	}

	static GameObject Prefab(string name, Action<GameObject> build)
	{
		// The build action runs on the new object inside the function handed to Engine.AsAsset.
		// Children that build makes with Object go under that object.
		return Engine.AsAsset(() =>
		{
			GameObject g = new GameObject(name);
			build(g);
			return g;
		});
	}
}
