using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonLevel : MonoBehaviour {

	private int idLevel; // ID du level du bouton
	public int IDLevel // Propriété permettant de set l'ID du level en accordance avec l'ID level du bouton
	{
		set
		{
			idLevel = value;
		}
		get
		{
			return idLevel;
		}
	}

	public void SetIDLevel() // Set l'ID du scene manager pour charger le level beta avec l'ID attendu
	{
		StaticsVariables.IDLevel = IDLevel;
	}

	public void LoadScene() // Charge la scène gameplay
	{
		SceneManager.LoadScene ("Game");
	}

	public void SetMenuCurrentLevel () // Set l'ID du level à ce bouton pour check quel niveau est sélectionné à partir de l'écran 
	{	
		StaticsVariables.menuCurrentLevel = IDLevel;
	}

	public void PlayLevel() // Charge le level associé au bouton s'il est le level sélectionné
	{
		// The first tap only selects a level through SetMenuCurrentLevel, and a second tap on the
		// already selected button loads it.
		if (IDLevel == StaticsVariables.menuCurrentLevel) {
			// This needs an object named exactly "Scene_Manager" in the scene.
			GameObject.Find ("Scene_Manager").GetComponent<Scene_Manager> ().LoadScene ("Game");
		}
	}
}
