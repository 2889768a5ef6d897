using UnityEngine;

/// <summary>
/// This is a plain class and not a MonoBehaviour, so its Update must be called by its owner every
/// frame.
/// </summary>
public class Timer 
{

	private float temps; // Temps actuel
	private bool isPlaying; // Booléen pour savoir si le timer est en marche ou non

	public float Value // Propriété permettant de récupérer la valeur du timer = findTempsActuel();
	{
		get
		{
			return temps;
		}
	}

	public bool IsPlaying
	{
		get
		{
			return isPlaying;
		}
	}

	public void Stop() // Méthode permettant d'arreter le timer
	{
		isPlaying = false;
	}

	public void Play() // Méthode permettant de lancer le timer
	{
		isPlaying = true;
	}

	public void AddTime(float timeToAdd) // Méthode permettant d'ajouter du temps au temps actuel
	{
		temps += timeToAdd;
	}

	public void SetValue(float newValue) // Méthode permettant de définir le temps du timer
	{
		temps = newValue;
	}

	public void Update() // A appeler dans l'UpdateAll du LevelManager (incrémente le temps du timer seulement s'il est lancé avec Timer.Play())
	{
		if (isPlaying) 
		{
			temps += Time.deltaTime;
			// The time is capped at 9999 seconds, but AddTime and SetValue can still push it past
			// the cap until the next Update while playing.
			if (temps > 9999) 
			{ // Si la timer dépace 9999 secondes il reste en 9999 secondes
				temps = 9999f;
			}
		}
	}
}
