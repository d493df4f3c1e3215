/*
 * Places one pooled wall every 8 to 16 units while obstacles are enabled: 0.8 below spawn height
 * on the ground, and at spawn height on a platform. An empty pool yields no items.
 */
using UnityEngine;
using System.Collections;

public class WallSpawn : LevelSpawns
{
	public WallSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform)
	{
		nextTime = next;
		maxTime = max;
		spawnOffset = offset;
		canSpawnOnPlatforms = canSpawnPlatform;
	}
	
	public override void SetNextTime(float now)
	{
		nextTime = now + Random.Range(8f,16f);
	}
	
	public override ArrayList GetSpawns(bool onPlatform)
	{
		ArrayList items = new ArrayList();
		
		if(PlatformControllerScript.spawnObstacles )
		{
			GameObject spawnObject = ObjectPooler.main.GetWallInstance();
			if(spawnObject)
			{
				if(!onPlatform)
				{
					spawnObject.transform.position = new Vector3(0,-.8f,0);
				}
				else
				{
					spawnObject.transform.position = new Vector3(0,0,0);	
				}
				items.Add(spawnObject);
			}
			
		}
		
		return items;
	}
}
