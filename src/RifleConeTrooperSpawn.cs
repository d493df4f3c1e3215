/*
 * Single-enemy form of the rifle spawn. It places one pooled enemy at x 0, 0.3 lower on the ground
 * than on a platform, and reschedules 4 to 9 units ahead. An empty pool or disabled enemies yield
 * an empty list.
 */
using UnityEngine;
using System.Collections;

public class RifleConeTrooperSpawn : LevelSpawns
{
	public RifleConeTrooperSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform)
	{
		nextTime = next;
		maxTime = max;
		spawnOffset = offset;
		canSpawnOnPlatforms = canSpawnPlatform;
	}
	
	public override void SetNextTime(float now)
	{
		nextTime = now + Random.Range(4f,9f);
	}
	
	public override ArrayList GetSpawns(bool onPlatform)
	{
		ArrayList items = new ArrayList();
		if(PlatformControllerScript.spawnEnemies )
		{
			GameObject spawnObject = ObjectPooler.main.GetEnemyInstance();
			if(spawnObject)
			{
				if(!onPlatform)
				{
					spawnObject.transform.position = new Vector3(0,-.3f,0);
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
