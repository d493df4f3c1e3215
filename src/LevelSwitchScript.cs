/*
 * Keeps one group of GameObjects per level on screen and shows a random subset of it; currentLevel
 * starts at 0 and records which group that is.
 */
using System;
using UnityEngine;

public class LevelSwitchScript : MonoBehaviour
{
	[Serializable]
	public class LevelObjects
	{
		public string name;
		public GameObject[] objects;

		public LevelObjects(string name)
		{
		this.name=name;
		}
	}
	int currentLevel;
	public bool randomEnables=true;
	public LevelObjects[] levels = new 	LevelObjects[]
		{
			new LevelObjects("Industrial"),
			new LevelObjects("City"),
			new LevelObjects("Forest")
		};

	public void SwitchObjects(int level)
	{
		if (level != currentLevel)
		{
			if (currentLevel<levels.Length){foreach (GameObject go in levels[currentLevel].objects){go.SetActive (false);}}
			if (level<levels.Length)
			{
				if (randomEnables)
					foreach (GameObject go in levels[level].objects){go.SetActive (UnityEngine.Random.Range(0,6)>=3);}
				else
					foreach (GameObject go in levels[level].objects){go.SetActive(true);};
			}
			currentLevel = level;
		}
	}

	public void JuggleObjects()
	{
		if(AreaController.main)
		{
			if (currentLevel != AreaController.main.currentBackground)
			{
				if (currentLevel<levels.Length){foreach (GameObject go in levels[currentLevel].objects){go.SetActive (false);}}
				currentLevel = AreaController.main.currentBackground;
			}
			// Range(0,2) yields 0 or 1, so on each call every object of the current level is shown
			// with even odds.
			if (currentLevel<levels.Length){foreach (GameObject go in levels[currentLevel].objects){go.SetActive (UnityEngine.Random.Range(0,2) == 1);}}
		}
	}

	void OnEnable()
	{
		JuggleObjects ();
	}
}
