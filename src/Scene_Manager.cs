/*
 * Scene helpers: load a scene by name, quit, or advance to the next challenge in the current mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scene_Manager : MonoBehaviour
{

	/// <summary>
	/// Advances and loads Game only if a next challenge exists. With 10 challenges, ID 8 moves to
	/// 9, but ID 9 only logs.
	/// </summary>
	public void IncrementChallengeAndPlay() //load next running map
	{
		if (StaticsVariables.bonus == false) {
			if (Saves.GetIDDefi ()+1 < Defi.Defis.Length) {
				Saves.SetIDDefi (Saves.GetIDDefi () + 1);
				UnityEngine.SceneManagement.SceneManager.LoadScene ("Game");
			} else { 
				Debug.Log ("Pas de défi supplémentaire");
			}
		} else {
			if (Saves.GetIDDefiBonus ()+1 < Defi.DefiBonus.Length) {
				Saves.SetIDDefiBonus (Saves.GetIDDefiBonus () + 1);
				UnityEngine.SceneManagement.SceneManager.LoadScene ("Game");
			}else {
				Debug.Log ("Pas de défi supplémentaire");
			}					
		}

	}

	public void LoadScene(string name)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene (name);
	}

	public void Quit()
	{
		Application.Quit ();
	}
}
