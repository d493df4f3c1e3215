/*
 * Spawns a patrol of three pooled enemies in a row 4.5 units apart, slightly lower on the ground
 * than on a platform. It reschedules 8 to 13 units ahead and only spawns while enemies are
 * enabled.
 */
using UnityEngine;
using System.Collections;

public class RifleConePatrolSpawn : LevelSpawns
{
	public RifleConePatrolSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform)
	{
		nextTime = next;
		maxTime = max;
		spawnOffset = offset;
		canSpawnOnPlatforms = canSpawnPlatform;
	}
	
	public override void SetNextTime(float now)
	{
		nextTime = now + Random.Range(8f,13f);
	}
	
	public override ArrayList GetSpawns(bool onPlatform)
	{
		ArrayList items = new ArrayList();
		if(PlatformControllerScript.spawnEnemies )
		{
			Debug.Log("Spawnign patrol");
			// All three are requested up front and each is checked on its own, so a short pool
			// just yields a patrol with fewer members.
			GameObject spawnObject = ObjectPooler.main.GetEnemyInstance();
			GameObject spawnObject2 = ObjectPooler.main.GetEnemyInstance();
			GameObject spawnObject3 = ObjectPooler.main.GetEnemyInstance();
			if(spawnObject)
			{
				if(!onPlatform)
				{
					// Ground enemies use y -0.3, while on-platform ones use 0.
					spawnObject.transform.position = new Vector3(0,-.3f,0);
				}
				else
				{
					spawnObject.transform.position = new Vector3(0,0,0);
				}
				items.Add(spawnObject);
			}
			if(spawnObject2)
			{
				if(!onPlatform)
				{
					spawnObject2.transform.position = new Vector3(-4.5f,-.3f,0);
				}
				else
				{
					spawnObject2.transform.position = new Vector3(-4.5f,0,0);
				}
				items.Add(spawnObject2);
			}
			if(spawnObject3)
			{
				if(!onPlatform)
				{
					spawnObject3.transform.position = new Vector3(4.5f,-.3f,0);
				}
				else
				{
					spawnObject3.transform.position = new Vector3(4.5f,0,0);
				}
				items.Add(spawnObject3);
			}
			
		}
		
		return items;
	}
}
