/*
 * Hangs an upside-down spike under a platform. It only fires when the spawn point is on a platform
 * and otherwise returns an empty list. It reschedules 8 to 24 units ahead.
 */
using UnityEngine;
using System.Collections;

public class UnderSpikeSpawn : LevelSpawns
{
	public UnderSpikeSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform)
	{
		nextTime = next;
		maxTime = max;
		spawnOffset = offset;
		canSpawnOnPlatforms = canSpawnPlatform;
	}
	
	public override void SetNextTime(float now)
	{
		nextTime = now + Random.Range(8f,24f);
	}
	
	public override ArrayList GetSpawns(bool onPlatform)
	{
		ArrayList items = new ArrayList();
		if(PlatformControllerScript.spawnObstacles )
		{
			if(onPlatform)
			{
				GameObject spawnObject = ObjectPooler.main.GetSpikeInstance(Random.Range(0,ObjectPooler.main.spikePrefab.Length));
				if(spawnObject)
				{
					spawnObject.transform.position = new Vector3(0,0,0);
					spawnObject.transform.rotation = Quaternion.identity;
					// Resetting the rotation and then turning 180 degrees about Z always points
					// the spike down, however the pooled object was left.
					spawnObject.transform.Rotate(Vector3.forward,180);
					items.Add(spawnObject);
				}
				
			}
		}
		
		return items;
	}
}
