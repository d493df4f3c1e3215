/*
 * Moves along its own x axis at the game's global speed per second and registers itself as main on
 * Start.
 */
using UnityEngine;

public class TargetPointScript : MonoBehaviour 
{
	public static TargetPointScript main;
	public int rollback = 0;
	
	void Start()
	{
		main = this;
	}

	void Update () 
	{
		transform.Translate(GameController.globalSpeed * Vector3.right * Time.deltaTime);
	}
}
