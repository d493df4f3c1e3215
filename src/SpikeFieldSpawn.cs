/*
 * Places one pooled spike field, turned 90 degrees about Y, at 0.5 below spawn height. It fires
 * every 12 to 24 units while obstacles are enabled.
 */
using UnityEngine;
using System.Collections;

public class SpikeFieldSpawn : LevelSpawns
{
	public SpikeFieldSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform)
	{
		nextTime = next;
		maxTime = max;
		spawnOffset = offset;
		canSpawnOnPlatforms = canSpawnPlatform;
	}
	
	public override void SetNextTime(float now)
	{
		nextTime = now + Random.Range(12f,24f);
	}
	
	public override ArrayList GetSpawns(bool onPlatform)
	{
		ArrayList items = new ArrayList();
		if(PlatformControllerScript.spawnObstacles )
		{
			GameObject spawnObject = ObjectPooler.main.GetSpikeFieldInstance();
			if(spawnObject != null)
			{
				// Rotate is relative, so clearing the rotation first keeps a reused pooled object
				// from gaining another 90 degrees on each spawn.
				spawnObject.transform.rotation = Quaternion.identity;
				spawnObject.transform.Rotate(new Vector3(0,90,0));
				spawnObject.transform.position = new Vector3(0,-.5f,0);
				items.Add(spawnObject);
			}
			
		}
		
		return items;
	}
}
