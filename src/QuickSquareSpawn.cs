/*
 * Drops formation 10 of small pickups in quick succession, rescheduling only 0.3 to 0.5 units
 * ahead so copies chain into a dense run. Each call picks one of three height bands at random, and
 * the third band places two copies, one low and one high. Nothing is returned while collectibles
 * are off.
 */
using UnityEngine;
using System.Collections;

public class QuickSquareSpawn : LevelSpawns
{
	/// <summary>
	/// Every branch reads formations[10], so the table needs at least eleven entries.
	/// </summary>
	public QuickSquareSpawn(float next, float max, float offset, spawnPlace canSpawnPlatform,Material[] colorMats,PlatformControllerScript.Formation[] formation)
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
		nextTime = now + Random.Range(.3f,.5f);
	}
	
	public override ArrayList GetSpawns(bool onPlatform)
	{
		ArrayList items = new ArrayList();
		
		if(PlatformControllerScript.spawnDreams )
		{						
			// The integer range excludes 4, so heightBand is 1, 2 or 3 with equal odds and every branch
			// is reachable.
			int heightBand = Random.Range(1,4);



			if(heightBand == 1)
			{
				PlatformControllerScript.Formation f = formations[10];
				// Heights come in 1.2 steps: Range(6,12) gives 6 to 11, so y is 7.2 to 13.2.
				Vector3 basePos = new Vector3(0,Random.Range(6,12)*1.2f,0);
				foreach(Vector2 position in f.position)
				{
					GameObject dreamObject = ObjectPooler.main.GetSmallDreamInstance();
					dreamObject.transform.localScale = new Vector3(1,1,1);
					CreateSmallPickup(dreamObject,(basePos+new Vector3(position.x-6,position.y,0)));
					items.Add(dreamObject);
				}
			}
			else if(heightBand == 2)
			{
				PlatformControllerScript.Formation f = formations[10];
				// Low band: 2, 3 or 4 times 1.2 gives 2.4, 3.6 or 4.8.
				Vector3 basePos = new Vector3(0,UnityEngine.Random.Range(2,5)*1.2f,0);
					foreach(Vector2 position in f.position)
					{
						GameObject dreamObject = ObjectPooler.main.GetSmallDreamInstance();
						dreamObject.transform.localScale = new Vector3(1,1,1);
						CreateSmallPickup(dreamObject,(basePos+new Vector3(position.x-6,position.y,0)));
						items.Add(dreamObject);
				}
						
			}
			else if (heightBand == 3)
			{
				
				PlatformControllerScript.Formation f = formations[10];
				Vector3 basePos = new Vector3(0,Random.Range(2,4)*1.2f,0);
				foreach(Vector2 position in f.position)
				{
					GameObject dreamObject = ObjectPooler.main.GetSmallDreamInstance();
					dreamObject.transform.localScale = new Vector3(1,1,1);
					CreateSmallPickup(dreamObject,(basePos+new Vector3(position.x-6,position.y,0)));
					items.Add(dreamObject);
				}
				
				f = formations[10];
				// The second copy sits at 12, 13.2 or 14.4, always above the first one at 2.4 or
				// 3.6.
				basePos = new Vector3(0,Random.Range(10,13)*1.2f,0);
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
