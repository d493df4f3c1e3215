/*
 * Places one randomly chosen collectible formation every 2 to 5 units while collectibles are
 * enabled; each point of the formation becomes a pooled small pickup.
 */
using UnityEngine;
using System.Collections;

public class SimpleDreamSpawn : LevelSpawns
{
	public SimpleDreamSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform,Material[] colorMats,PlatformControllerScript.Formation[] formation)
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
		nextTime = now + Random.Range(2f,5f);
	}
	
	public override ArrayList GetSpawns(bool onPlatform)
	{
		ArrayList items = new ArrayList();
		
		if(PlatformControllerScript.spawnDreams )
		{						
			// The integer range excludes Length, so any entry can be picked; an empty table would
			// make this index throw.
			PlatformControllerScript.Formation formation = formations[Random.Range(0,formations.Length)];
			// The base height is 2.4 or 3.6, and the -6 below shifts the formation's points 6
			// units toward negative x.
			Vector3 basePos = new Vector3(0,Random.Range(2,4)*1.2f,0);
			foreach(Vector2 position in formation.position)
			{
				GameObject dreamObject = ObjectPooler.main.GetSmallDreamInstance();
				dreamObject.transform.localScale = new Vector3(1,1,1);
				CreateSmallPickup(dreamObject,(basePos+new Vector3(position.x-6,position.y,0)));
				items.Add(dreamObject);
			}		
		}
		
		return items;
	}
}
