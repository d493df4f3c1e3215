/*
 * Combines a random spike with an arc of small pickups. The spike is placed as in the plain spike
 * rule, and formation 5 is laid out above it and toward negative x. The next trigger is 12 to 16
 * units ahead.
 */
using UnityEngine;
using System.Collections;

public class TrapDreamSpawn : LevelSpawns
{
	public TrapDreamSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform,Material[] colorMats,PlatformControllerScript.Formation[] formation)
	{
		nextTime = next;
		maxTime = max;
		spawnOffset = offset;
		canSpawnOnPlatforms = canSpawnPlatform;
		this.dreamColourMats = colorMats;
		this.formations = formation;
	}
	
	public override void SetNextTime(float now)
	{
		nextTime = now + Random.Range(12f,16f);
	}
	
	public override ArrayList GetSpawns(bool onPlatform)
	{
		ArrayList items = new ArrayList();
		// Pickups are only added when a spike came from the pool, so the formation never appears
		// alone.
		if(PlatformControllerScript.spawnObstacles )
		{
			GameObject spawnObject = ObjectPooler.main.GetSpikeInstance(Random.Range(0,ObjectPooler.main.spikePrefab.Length));
			if(spawnObject != null)
			{
				spawnObject.transform.rotation = Quaternion.identity;
				if(!onPlatform)
				{
					spawnObject.transform.position = new Vector3(0,-.5f,0);
				}
				else
				{
					spawnObject.transform.position = new Vector3(0,.5f,0);	
				}
				items.Add(spawnObject);
				
				PlatformControllerScript.Formation f = formations[5];
				// With the -6 below, formation points start 14 units toward negative x from the
				// spawn and 3.4 up.
				Vector3 basePos = new Vector3(-8f,3.4f,0);
				foreach(Vector2 position in f.position)
				{
					GameObject dreamObject = ObjectPooler.main.GetSmallDreamInstance();
					dreamObject.transform.localScale = new Vector3(1,1,1);
					CreateSmallPickup(dreamObject,(basePos+new Vector3(position.x-6,position.y,0)));
					items.Add(dreamObject);
				}
			}
			
		}
		
		return items;
	}
}
