/*
 * Places a random pooled spike variant every 6 to 10 units while obstacles are on: 0.5 below spawn
 * height on the ground, 0.5 above it on a platform.
 */
using UnityEngine;
using System.Collections;

public class SpikeSpawn : LevelSpawns
{
	public SpikeSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform)
	{
		nextTime = next;
		maxTime = max;
		spawnOffset = offset;
		canSpawnOnPlatforms = canSpawnPlatform;
	}
	
	public override void SetNextTime(float now)
	{
		nextTime = now + Random.Range(6f,10f);
	}
	
	public override ArrayList GetSpawns(bool onPlatform)
	{
		ArrayList items = new ArrayList();
		if(PlatformControllerScript.spawnObstacles )
		{
			// The integer range excludes Length, so any prefab index can come up.
			GameObject spawnObject = ObjectPooler.main.GetSpikeInstance(Random.Range(0,ObjectPooler.main.spikePrefab.Length));
			if(spawnObject != null)
			{
				// The same spike pool also serves the upside-down spawn, so a reused spike may
				// arrive flipped; resetting the rotation sets it upright.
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
			}
			
		}
		
		return items;
	}
}
