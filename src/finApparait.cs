using UnityEngine;

/// <summary>
/// Script gérant l'apparition du portail de fin
/// </summary>

public class finApparait : MonoBehaviour {

	private BoxCollider2D col; // Collider du portail
	private SpriteRenderer sR; // Renderer du portail
	public int nbre = 1; // Le nbre d'items minimum qu'il faut avoir pour faire apparaitre le portail

	private ParticleSystem par;

	private bool apparu;

	private float timer;

	// Utilisé lorsque le portail apparait

	// Le nombre de particules crées
	public int nbrePar = 30;

	void Start () // Initialise les variables
	{
		// Start clears the shared pickup counter for each newly loaded level.
		StaticsVariables.collectable = 0;
		col = GetComponent<BoxCollider2D>();
		col.enabled = false;
		par = GetComponent<ParticleSystem>();
		sR = transform.FindChild("imgfin").GetComponent<SpriteRenderer>();
		sR.color = new Color(1f,1f,1f,0f);
	}
	void Update () 
	{
		// apparu makes the reveal happen only once, even if more items are collected later.
		if(!apparu && StaticsVariables.collectable >= nbre) // S'il faut faire apparaitre le portail
		{ // (fait apparaitre les particules)
			apparu = true;
			// Play, Emit and Stop emit a single burst of nbrePar particles rather than leaving the
			// system looping.
			par.Play();
			par.Emit(nbrePar);
			par.Stop();
			Apparait();
		}
		if(apparu)
		{ // Timer d'apparition
			timer += Time.deltaTime;
			if(timer < 0.05f)
			{
			}
		}
	}

	private void Apparait () // Le portail fait son apparition
	{ // (fait apparaitre l'image)
		// The image becomes opaque and the collider is enabled only at this point, so the portal
		// cannot be triggered before the threshold is reached.
		sR.color = new Color(1f,1f,1f,1f);
		col.enabled = true;
	}

	public bool IsApparu() // Renvoi si le portail est apparu ou non
	{
		return apparu;
	}
}
