using UnityEngine;

public class ColorsCam : MonoBehaviour {

	public Color[] colorsCam;
	private int ID;
	private Camera cam;
	private float timer;
	public Color colorMenu; // Couleur de fond du menu 

	public MenuManager mM; // Menu manager associé à l'UI

	public GameObject overlay; // Noir et transparent qui fais tourner la couleur du background à l'infini tout en fadeant qui s'associé à l'UI

	public bool random = true; // Si les couleurs sont choisient au hasard où dans l'ordre

	public float timing = 2f; // Temps entre la couleur actuelle et la couleur suivante

	void Start ()
	{
		// colorsCam must hold at least one colour, or these indexings throw.
		cam = GetComponent<Camera>();
		if (!random) 
		{
			cam.backgroundColor = colorsCam [0];
		} else 
		{
			cam.backgroundColor = colorsCam [Random.Range (0, colorsCam.Length)];
		}
	}
	
	void Update (){
		if (mM != null) 
		{ // Si on est sur l'UI Menu
			// Any menu screen other than Main shows the fixed menu colour and hides the
			// overlay.
			if(mM.ScreenState != MenuManager.State.Main) // Différents des différents écrans de l'UI on passe par l'UI Game
			{ // Si les ecrans ont un background (Bonus, defi)
				if (cam.backgroundColor != colorMenu) 
				{
					cam.backgroundColor = colorMenu;
				}
				if(overlay.activeSelf)
				{ // On rends l'overlay inactif pour pas se retapper l'Update pour rien
					overlay.SetActive(false);
				}
			}else
			{ // Dans les écran comme level select, game, pause etc on set l'overlay actif !!
				if(!overlay.activeSelf)
				{
					overlay.SetActive(true);
				}
				timer += Time.deltaTime;
				if (timer > timing) 
				{
					timer = 0f;
					if (random) 
					{
						cam.backgroundColor = colorsCam[Random.Range (0, colorsCam.Length)];
					} else 
					{
						// In ordered mode the index wraps to 0 after the last colour.
						if (ID + 1 >= colorsCam.Length) {
							ID = 0;
						} else 
						{
							ID++;
						}
						cam.backgroundColor = colorsCam[ID];
					}
				}
			}
		}else
		{ // Same but la condition en plus
			// With no MenuManager, for example in game, the colours cycle continuously.
			timer += Time.deltaTime;
			if (timer > timing) {
				timer = 0f;
				if (random) 
				{
					cam.backgroundColor = colorsCam[Random.Range (0, colorsCam.Length)];
				} else 
				{
					if (ID + 1 >= colorsCam.Length) {
						ID = 0;
					} else 
					{
						ID++;
					}
					cam.backgroundColor = colorsCam[ID];
				}
			}
		}
	}
}
