/*
 * Builds sets of inactive instances of projectiles, platforms, spikes, enemies, pickups, hazards
 * and boss projectiles when the scene loads, and hands them out through Get methods. A
 * GameObject's active flag is its in-use marker. A Get call activates the first inactive instance
 * it finds, and an instance counts as free again once it is inactive; every pool except the small
 * dreams returns null when full. The first ObjectPooler becomes the static main and later copies
 * destroy themselves. The _Roll methods shift chosen groups of live objects left, and bosses and
 * walls are instantiated fresh rather than pooled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPooler : MonoBehaviour
{
	/// <summary>
	/// Set by the first ObjectPooler to run Awake.
	/// </summary>
	public static ObjectPooler main;
	//Assign
	public GameObject projectilePrefab;
	private GameObject[] projectileInstances;
	/// <summary>
	/// Each prefab in a platform or spike array gets its own block of CountEach instances in the
	/// matching Instances array, and the type argument of the Get methods indexes this prefab
	/// array.
	/// </summary>
	public GameObject[] smallPlatformPrefab;
	private GameObject[] smallPlatformInstances;
	public GameObject[] medPlatformPrefab;
	private GameObject[] medPlatformInstances;
	public GameObject[] largePlatformPrefab;
	private GameObject[] largePlatformInstances;
	public GameObject[] spikePrefab;
	private GameObject[] spikeInstances;
	public GameObject enemyPrefab;
	public GameObject smallDreamPrefab;
	public GameObject largeDreamPrefab;
	private GameObject[] largeDreamInstances;
	public GameObject magnetPrefab;
	private GameObject[] magnetInstances;
	public GameObject dashPrefab;
	private GameObject[] dashInstances;
	public GameObject flamePrefab;
	private GameObject[] flameInstances;
	public GameObject cratePrefab;
	private GameObject[] crateInstances; //bosses
	public GameObject barrelPrefab;
	private GameObject[] barrelInstances;
	public GameObject bombPrefab;
	private GameObject[] bombInstances;
	public GameObject grenadePrefab;
	private GameObject[] grenadeInstances;
	public GameObject spikeFieldPrefab;
	private GameObject[] spikeFieldInstances;
	public GameObject bossCargoShipPrefab;
	/// <summary>
	/// The bosses are single references, not pools: GetBossInstance replaces them and _RollBossBack
	/// moves them.
	/// </summary>
	private GameObject bossCargoShipIntance;
	public GameObject bossProjectilePrefab;
	public GameObject bossMachineGunPrefab;
	private GameObject bossMachineGunIntance;

	/// <summary>
	/// Never pooled: GetWallInstance makes a new copy on every call.
	/// </summary>
	public GameObject wallPrefab;
	
	void Awake()
	{
		if (main == null)
		{
			main = this;
		}else
		{
			// A second pooler removes its whole GameObject and returns before building anything,
			// so only main's pools get filled.
			Destroy(gameObject);
			return;
		}
		
		// Each instance is deactivated right after Instantiate so it starts out free, since the
		// Get methods treat inactive as available.
		projectileInstances = new GameObject[projectileInstanceCount];
		for(int i = 0; i<projectileInstances.Length; i++)
		{
			projectileInstances[i] = Instantiate (projectilePrefab) as GameObject;
			projectileInstances[i].SetActive(false);
		}

		smallPlatformInstances = new GameObject[smallPlatformInstanceCountEach * smallPlatformPrefab.Length];
		for (int k =0; k<smallPlatformPrefab.Length; k++)
		{
			for(int i = 0; i<smallPlatformInstanceCountEach; i++)
			{
				// The slot index is i + k*CountEach: with 2 per prefab and 3 prefabs the array
				// holds 6, and prefab 1 fills slots 2 and 3.
				smallPlatformInstances[i+k*smallPlatformInstanceCountEach] = Instantiate (smallPlatformPrefab[k]) as GameObject;
				smallPlatformInstances[i+k*smallPlatformInstanceCountEach].SetActive(false);
			}
		}
		
		medPlatformInstances = new GameObject[medPlatformInstanceCountEach * medPlatformPrefab.Length];
		for (int k =0; k<medPlatformPrefab.Length; k++)
		{
			for(int i = 0; i<medPlatformInstanceCountEach; i++)
			{
				medPlatformInstances[i+k*medPlatformInstanceCountEach] = Instantiate (medPlatformPrefab[k]) as GameObject;
				medPlatformInstances[i+k*medPlatformInstanceCountEach].SetActive(false);
			}
		}

		largePlatformInstances = new GameObject[largePlatformInstanceCountEach * largePlatformPrefab.Length];
		for (int k =0; k<largePlatformPrefab.Length; k++)
		{
			for(int i = 0; i<largePlatformInstanceCountEach; i++)
			{
				largePlatformInstances[i+k*largePlatformInstanceCountEach] = Instantiate (largePlatformPrefab[k]) as GameObject;
				largePlatformInstances[i+k*largePlatformInstanceCountEach].SetActive(false);
			}
		}
		// Spikes use the same block layout, with one instance per prefab by default.
		spikeInstances = new GameObject[spikeInstanceCountEach * spikePrefab.Length];
		for (int k =0; k<spikePrefab.Length; k++)
		{
			for(int i = 0; i<spikeInstanceCountEach; i++)
			{
				spikeInstances[i+k*spikeInstanceCountEach] = Instantiate (spikePrefab[k]) as GameObject;
				spikeInstances[i+k*spikeInstanceCountEach].SetActive(false);
			}
		}
	
		// The enemy, small dream and boss projectile pools are Lists created by field
		// initializers, which run before Awake, so they are ready to fill here.
		for(int i = 0; i<enemyInstanceCount; i++)
		{
			GameObject pooledObject = (GameObject)Instantiate (enemyPrefab);
			pooledObject.SetActive(false);
			enemyInstances.Add(pooledObject);
		}
		for(int i = 0; i<smallDreamInstanceCount; i++)
		{
			GameObject pooledObject = (GameObject)Instantiate (smallDreamPrefab);
			pooledObject.SetActive(false);
			smallDreamInstances.Add(pooledObject);
		}
		largeDreamInstances = new GameObject[largeDreamInstanceCount];
		for(int i = 0; i<largeDreamInstances.Length; i++)
		{
			largeDreamInstances[i] = Instantiate (largeDreamPrefab) as GameObject;
			largeDreamInstances[i].SetActive(false);
		}
		magnetInstances = new GameObject[magnetInstanceCount];
		for(int i = 0; i<magnetInstances.Length; i++)
		{
			magnetInstances[i] = Instantiate (magnetPrefab) as GameObject;
			magnetInstances[i].SetActive(false);
		}
		dashInstances = new GameObject[dashInstanceCount];
		for(int i = 0; i<dashInstances.Length; i++)
		{
			dashInstances[i] = Instantiate (dashPrefab) as GameObject;
			dashInstances[i].SetActive(false);
		}
		flameInstances = new GameObject[flameInstanceCount];
		for(int i = 0; i<flameInstances.Length; i++)
		{
			flameInstances[i] = Instantiate (flamePrefab) as GameObject;
			flameInstances[i].SetActive(false);
		}
		crateInstances = new GameObject[crateInstanceCount];
		for(int i = 0; i<crateInstances.Length; i++)
		{
			crateInstances[i] = Instantiate (cratePrefab) as GameObject;
			crateInstances[i].SetActive(false);
		}
		barrelInstances = new GameObject[barrelInstanceCount];
		for(int i = 0; i<barrelInstances.Length; i++)
		{
			barrelInstances[i] = Instantiate (barrelPrefab) as GameObject;
			barrelInstances[i].SetActive(false);
		}
		bombInstances = new GameObject[bombInstanceCount];
		for(int i = 0; i<bombInstances.Length; i++)
		{
			bombInstances[i] = Instantiate (bombPrefab) as GameObject;
			bombInstances[i].SetActive(false);
		}
		grenadeInstances = new GameObject[grenadeInstanceCount];
		for(int i = 0; i<grenadeInstances.Length; i++)
		{
			grenadeInstances[i] = Instantiate (grenadePrefab) as GameObject;
			grenadeInstances[i].SetActive(false);
		}
		spikeFieldInstances = new GameObject[spikeFieldInstaceCount];
		for(int i = 0; i<spikeFieldInstances.Length; i++)
		{
			spikeFieldInstances[i] = Instantiate (spikeFieldPrefab) as GameObject;
			spikeFieldInstances[i].SetActive(false);
		}
		for(int i = 0; i<bossProjectileCount; i++)
		{
			GameObject pooledObject = (GameObject)Instantiate (bossProjectilePrefab);
			pooledObject.SetActive(false);
			bossProjectileInstances.Add(pooledObject);
		}
	}
	/// <summary>
	/// Awake reads these pool sizes once, so changing them later does not resize anything. The
	/// platform and spike getters read the per-prefab counts again on every call, so those counts
	/// must stay as they were at Awake.
	/// </summary>
	public int projectileInstanceCount = 5;
	public int smallPlatformInstanceCountEach = 2;
	public int medPlatformInstanceCountEach = 2;
	public int largePlatformInstanceCountEach = 2;
	public int spikeInstanceCountEach = 1;
	private List<GameObject> enemyInstances = new List<GameObject>();
	public int enemyInstanceCount = 3;
	private List<GameObject> smallDreamInstances = new List<GameObject>();
	public int smallDreamInstanceCount = 40;
	public int largeDreamInstanceCount = 2;
	public int magnetInstanceCount = 1;
	public int dashInstanceCount = 3;
	public int flameInstanceCount = 3;
	public int crateInstanceCount = 3;
	public int barrelInstanceCount = 3;
	public int bombInstanceCount = 3;
	public int grenadeInstanceCount = 3;
	public int spikeFieldInstaceCount = 2;
	private List<GameObject> bossProjectileInstances = new List<GameObject>();
	public int bossProjectileCount = 6;

	/// <summary>
	/// Returns the first inactive projectile, activated and placed at the given pose, or null when
	/// all are in use.
	/// </summary>
	public GameObject GetProjectileInstance(Vector3 position, Quaternion rotation)
	{
		foreach(GameObject go in projectileInstances)
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				go.transform.position = position;
				go.transform.rotation = rotation;
				return go;
			}
		}
		return null;
	}

	public GameObject GetSmallPlatformInstance(int type, Vector3 position, Quaternion rotation)
	{
		// Scans only the block for this prefab type: type 1 with 2 per prefab checks slots 2 and
		// 3. A full block returns null even if other types still have free slots.
		for (int i = type*smallPlatformInstanceCountEach; i<(type+1)*smallPlatformInstanceCountEach; i++)
		{
			if(!smallPlatformInstances[i].activeSelf)
			{
				smallPlatformInstances[i].SetActive(true);
				smallPlatformInstances[i].transform.position = position;
				smallPlatformInstances[i].transform.rotation = rotation;
				return smallPlatformInstances[i];
			}
		}
		return null;
	}
	
	public GameObject GetMedPlatformInstance(int type, Vector3 position, Quaternion rotation)
	{
		for (int i = type*medPlatformInstanceCountEach; i<(type+1)*medPlatformInstanceCountEach; i++)
		{
			if(!medPlatformInstances[i].activeSelf)
			{
				medPlatformInstances[i].SetActive(true);
				medPlatformInstances[i].transform.position = position;
				medPlatformInstances[i].transform.rotation = rotation;
				return medPlatformInstances[i];
			}
		}
		return null;
	}

	public GameObject GetLargePlatformInstance(int type, Vector3 position, Quaternion rotation)
	{
		for (int i = type*largePlatformInstanceCountEach; i<(type+1)*largePlatformInstanceCountEach; i++)
		{
			if(!largePlatformInstances[i].activeSelf)
			{
				largePlatformInstances[i].SetActive(true);
				largePlatformInstances[i].transform.position = position;
				largePlatformInstances[i].transform.rotation = rotation;
				return largePlatformInstances[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Unlike the platform getters this only activates the spike, which keeps whatever pose it had
	/// when last used.
	/// </summary>
	public GameObject GetSpikeInstance(int type)
	{
		for (int i = type*spikeInstanceCountEach; i<(type+1)*spikeInstanceCountEach; i++)
		{
			if(!spikeInstances[i].activeSelf)
			{
				spikeInstances[i].SetActive(true);
				return spikeInstances[i];
			}
		}
		return null;
	}
	public GameObject GetEnemyInstance()
	{
		// Iterates over a copy of the list and activates and returns the first inactive enemy, or
		// null.
		foreach(GameObject go in enemyInstances.ToArray())
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}

	/// <summary>
	/// Moves every active pickup in the small dream, large dream, magnet, dash and flame pools left
	/// by amount world units, so amount 50 takes x from 120 to 70; inactive ones stay put.
	/// </summary>
	public void _RollPickupsBack(int amount)
	{
		foreach(GameObject go in smallDreamInstances)
		{
			if(go.activeSelf)
			{
				go.transform.Translate(Vector3.left*amount,Space.World);
			}
		}
		foreach(GameObject go in largeDreamInstances)
		{
			if(go.activeSelf)
			{
				go.transform.Translate(Vector3.left*amount,Space.World);
			}
		}
		foreach(GameObject go in magnetInstances)
		{
			if(go.activeSelf)
			{
				go.transform.Translate(Vector3.left*amount,Space.World);
			}
		}
		foreach(GameObject go in dashInstances)
		{
			if(go.activeSelf)
			{
				go.transform.Translate(Vector3.left*amount,Space.World);
			}
		}
		foreach(GameObject go in flameInstances)
		{
			if(go.activeSelf)
			{
				go.transform.Translate(Vector3.left*amount,Space.World);
			}
		}
	}

	/// <summary>
	/// Unlike the other pools this one grows. When all are active it creates a new instance, keeps
	/// it in the list for reuse and returns it without a SetActive call, so it has the prefab's own
	/// active state.
	/// </summary>
	public GameObject GetSmallDreamInstance()
	{
		foreach(GameObject go in smallDreamInstances)
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				return go;
			}
		}
		GameObject pooledObject = (GameObject)Instantiate (smallDreamPrefab);
		smallDreamInstances.Add(pooledObject);
		return pooledObject;
	}

	/// <summary>
	/// The large dream, magnet, dash, flame, crate, barrel, bomb, grenade, spike field and boss
	/// projectile getters share one rule: the first inactive instance wins, and the result is null
	/// when none is free.
	/// </summary>
	public GameObject GetLargeDreamInstance()
	{
		foreach(GameObject go in largeDreamInstances)
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}
	public GameObject GetMagnetInstance()
	{
		foreach(GameObject go in magnetInstances)
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}
	public GameObject GetDashInstance()
	{
		foreach(GameObject go in dashInstances)
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}
	public GameObject GetFlameInstance()
	{
		foreach(GameObject go in flameInstances)
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}
	public GameObject GetCrateInstance()
	{
		foreach(GameObject go in crateInstances)
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}
	public GameObject GetBarrelInstance()
	{
		foreach(GameObject go in barrelInstances)
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}
	public GameObject GetBombInstance()
	{
		foreach(GameObject go in bombInstances)
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}
	public GameObject GetGrenadeInstance()
	{
		foreach(GameObject go in grenadeInstances)
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}
	public GameObject GetSpikeFieldInstance()
	{
		foreach(GameObject go in spikeFieldInstances)
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}
	public GameObject GetBossProjectileInstance()
	{
		foreach(GameObject go in bossProjectileInstances)
		{
			if(!go.activeSelf)
			{
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}
	/// <summary>
	/// Boss 0 is the cargo ship and 1 the machine gun; any other value returns null. Each call
	/// destroys that boss's previous instance and instantiates a new one, so the field tracks only
	/// the latest.
	/// </summary>
	public GameObject GetBossInstance(int boss)
	{
		switch(boss)
		{
			case 0:
				if(bossCargoShipIntance != null)
				{
					// Destroy takes effect at the end of the frame, so the old boss still exists
					// for the rest of this frame alongside the new one.
					Destroy(bossCargoShipIntance);
				}
				bossCargoShipIntance = Instantiate(bossCargoShipPrefab) as GameObject;
				return bossCargoShipIntance;
			case 1:
			if(bossMachineGunIntance != null)
			{
				Destroy(bossMachineGunIntance);
			}
			bossMachineGunIntance = Instantiate(bossMachineGunPrefab) as GameObject;
			return bossMachineGunIntance;
		}
		return null;
	}
	
	/// <summary>
	/// Shifts both bosses when present, plus the active grenades, bombs, barrels, crates and boss
	/// projectiles, left by amount in world space, the same way _RollPickupsBack moves pickups.
	/// </summary>
	public void _RollBossBack(int amount)
	{
		if(bossCargoShipIntance != null)
		{
			bossCargoShipIntance.transform.Translate(Vector3.left*amount,Space.World);
		}
		if(bossMachineGunIntance != null)
		{
			bossMachineGunIntance.transform.Translate(Vector3.left*amount,Space.World);
		}
		foreach(GameObject go in grenadeInstances)
		{
			if(go.activeSelf)
			{
				go.transform.Translate(Vector3.left*amount,Space.World);
			}
		}
		foreach(GameObject go in bombInstances)
		{
			if(go.activeSelf)
			{
				go.transform.Translate(Vector3.left*amount,Space.World);
			}
		}
		foreach(GameObject go in barrelInstances)
		{
			if(go.activeSelf)
			{
				go.transform.Translate(Vector3.left*amount,Space.World);
			}
		}
		foreach(GameObject go in crateInstances)
		{
			if(go.activeSelf)
			{
				go.transform.Translate(Vector3.left*amount,Space.World);
			}
		}
		foreach(GameObject go in bossProjectileInstances)
		{
			if(go.activeSelf)
			{
				go.transform.Translate(Vector3.left*amount,Space.World);
			}
		}
	}
	public GameObject GetWallInstance()
	{
		// Each call creates a new wall that this pooler keeps no reference to.
		return (GameObject)Instantiate(wallPrefab);
	}
	/// <summary>
	/// Removes the given enemy from the pool, destroys it and adds a fresh inactive copy, so the
	/// pool keeps its size. An enemy not in the list is still destroyed, and the pool grows by one.
	/// </summary>
	public void ResetEnemyInstance(GameObject enemy)
	{
		enemyInstances.Remove(enemy);
		Destroy(enemy);
		GameObject pooledObject = (GameObject)Instantiate (enemyPrefab);
		pooledObject.SetActive(false);
		enemyInstances.Add(pooledObject);
	}
}
