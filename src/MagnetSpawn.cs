/*
 * Places one pooled magnet power-up at a random height and, when collectibles are also enabled, a
 * ring of small pickups from formation table entry 9 around it. The rule then reschedules itself
 * 40 to 50 units ahead. Nothing spawns while power-ups are off or the magnet pool is empty.
 */
using UnityEngine;
using System.Collections;

public class MagnetSpawn : LevelSpawns
{
	/// <summary>
	/// GetSpawns reads formations[9], so the table passed in needs at least ten entries.
	/// </summary>
	public MagnetSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform,Material[] colorMats,PlatformControllerScript.Formation[] formation)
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
		nextTime = now + Random.Range(40f, 50f);
	}

	public override ArrayList GetSpawns(bool onPlatform)
	{
		ArrayList items = new ArrayList();
		if(PlatformControllerScript.spawnPowerups)
		{
			GameObject spawnObject = ObjectPooler.main.GetMagnetInstance();
			if(spawnObject)
			{
				Vector3 pos = new Vector3(0,0,0);
				if(onPlatform)
				{
					// Integer Random.Range excludes its max, so the height is 3.2 or 4.2 on a
					// platform and 2.6 to 7.6 on the ground.
					pos.y = 1.2f + Random.Range(2,4);
				}
				else
				{
					pos.y = .6f + Random.Range(2,8);
				}
				spawnObject.transform.position = pos;
				items.Add(spawnObject);
				if(PlatformControllerScript.spawnDreams )
				{	
					
					PlatformControllerScript.Formation f = formations[9];
					Vector3 basePos = new Vector3(0,pos.y,0);
					foreach(Vector2 position in f.position)
					{
						GameObject dreamObject = ObjectPooler.main.GetSmallDreamInstance();
						dreamObject.transform.localScale = new Vector3(1,1,1);
						// Each formation point is shifted by -3 on x and y relative to the
						// magnet's height, and the pickups are only placed when the magnet itself
						// was obtained.
						CreateSmallPickup(dreamObject,(basePos+new Vector3(position.x-3,position.y-3,0)));
						items.Add(dreamObject);
					}
				}
				
				
			}
		}
		

		return items;
	}
}
