/*
 * Shows one player model in the customize scene and keeps GameController.main's picks and
 * playerControl pointing at it. Start activates the saved model and re-applies the saved hat,
 * arming, legging, sword and skin through CustomizeController. Switching models hides the old one,
 * shows the new one and applies default item IDs. playerModel tracks which entry of models is
 * active, so every path updates it together with modelPicked.
 */
using UnityEngine;

public class CustomizeScene : MonoBehaviour
{
	public int playerModel = 0;
	public GameObject[] models;
	
	public Camera sceneCamera;
	
	
	void Start () 
	{
		models[GameController.main.modelPicked].SetActive(true);
		playerModel = GameController.main.modelPicked;
		GameController.main.playerControl = models[GameController.main.modelPicked].GetComponent<PlayerControl>();
		
		CustomizeController.main.ChangeHat(GameController.main.hatPicked, true);
		CustomizeController.main.ChangeArming(GameController.main.armingPicked, true);
		CustomizeController.main.ChangeLegging(GameController.main.leggingPicked, true);
		CustomizeController.main.ChangeSword(GameController.main.swordPicked, true);
		CustomizeController.main.ChangeSkin(GameController.main.skinPicked);
	}
	
	/// <summary>
	/// If the model is the one already shown, the saved items are re-applied with false as the
	/// second argument; otherwise the models are swapped and item 0 is applied to every slot.
	/// </summary>
	public void UpdateFullModel(int model)
	{
		GameController.main.modelPicked = model;
		
		if (GameController.main.modelPicked == playerModel)
		{
			CustomizeController.main.ChangeHat(GameController.main.hatPicked, false);
			CustomizeController.main.ChangeArming(GameController.main.armingPicked, false);
			CustomizeController.main.ChangeLegging(GameController.main.leggingPicked, false);
			CustomizeController.main.ChangeSword(GameController.main.swordPicked, false);
			CustomizeController.main.ChangeSkin(GameController.main.skinPicked);
		}
		else
		{
			models[playerModel].SetActive(false);
			models[GameController.main.modelPicked].SetActive(true);
			GameController.main.playerControl = models[GameController.main.modelPicked].GetComponent<PlayerControl>();
			playerModel = GameController.main.modelPicked;
			
			CustomizeController.main.ChangeHat(0, true);
			CustomizeController.main.ChangeArming(0, true);
			CustomizeController.main.ChangeLegging(0, true);
			CustomizeController.main.ChangeSword(0, true);
			CustomizeController.main.ChangeSkin(0);
		}

	}
	
	/// <summary>
	/// Shows the selected model with fixed item IDs 0, 1000, 2000, 3000 and 5000, and already
	/// stores it as the picked model; when selected equals playerModel, that model is hidden and
	/// shown again in the same call.
	/// </summary>
	public void PreviewPlayerModel(int selected)
	{
		models[playerModel].SetActive(false);
		models[selected].SetActive(true);
		
		GameController.main.playerControl = models[selected].GetComponent<PlayerControl>();
		
		GameController.main.modelPicked = selected;
		
		playerModel = selected;
		
		CustomizeController.main.ChangeHat(0, true);
		CustomizeController.main.ChangeArming(1000, true);
		CustomizeController.main.ChangeLegging(2000, true);
		CustomizeController.main.ChangeSword(3000, true);
		CustomizeController.main.ChangeSkin(5000);
	}
	
	public void ChangePlayerModel(int selected)
	{
		PreviewPlayerModel(selected);
		
		GameController.main.modelPicked = selected;
		playerModel = selected;
	}

}
