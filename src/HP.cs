using UnityEngine;

public class HP : MonoBehaviour 
{
	public GameObject hP;
	public GameObject noHp;

	/// <summary>
	/// Sound defaults to on the first time; later starts keep the saved choice.
	/// </summary>
	void Start () 
	{
		// Si le son n'existe pas encore
		if(!PlayerPrefs.HasKey("Sound"))
		{
			// Allumer le son
			PlayerPrefs.SetInt("Sound", 1);
		}
	}
	
	/// <summary>
	/// Polls the saved flag every frame so the audio state and icons follow PauseAudio without
	/// further calls; any value other than 1 counts as off.
	/// </summary>
	void Update () 
	{
		// SI le son est allumé...
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
            // ... allumer l'audio
            if (AudioListener.pause)
                AudioListener.pause = false;

			// ... et montrer la version HP allumée
			if(!hP.activeSelf)
            {
				hP.SetActive(true);
            }
			// ... et cacher la version HP éteinte
			if(noHp.activeSelf)
				noHp.SetActive(false);
		}
		else // Si le son est éteint...
		{
            // ... éteindre l'audio
            if (!AudioListener.pause)
                AudioListener.pause = true;

			// ... cacher la version HP allumée
			if(hP.activeSelf)
            {
				hP.SetActive(false);
            }
			// ... et montrer la version HP éteinte
			if(!noHp.activeSelf)
				noHp.SetActive(true);
		}
	}

	/// <summary>
	/// Any value other than 0 is treated as on, so the toggle then switches sound off.
	/// </summary>
	public void PauseAudio ()
	{
		// Si le son est éteint...
		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			// ... Allumer le son
			PlayerPrefs.SetInt("Sound", 1);
		}
		else
		{
			// ... Sinon éteindre le son
			PlayerPrefs.SetInt("Sound", 0);
		}
	}


}
