/*
 * Ends the game when the player enters this trigger while not invincible. The hit counts a KO,
 * plays a sound, stops any FollowPath, hides the player and the CanvasPads object, then either
 * sets the Animator's disparait flag or calls ChargeNiveau at once. ChargeNiveau hides the sprite
 * and sets end; after half a second Update clears the extra canvas and calls
 * GlobalFunctions.EndOfGame.
 */
using UnityEngine;

public class TrouNoir : MonoBehaviour 
{
	AudioSource aS;
	public AudioClip sound;
	Animator anim;

	void Start()
	{
		aS=GetComponent<AudioSource>();
		canvas=GameObject.Find("CanvasPads");
		gM=GameObject.Find("GameManager").GetComponent<GameManager>();
		if(GetComponent<Animator>()!=null)
		{
			anim=GetComponent<Animator>();
		}
		else
		{
			Debug.Log("Aucun Animator sur "+gameObject.name);
		}
	}

	float timer;
	bool end=false;

	/// <summary>
	/// Limits the effect to the first qualifying entry.
	/// </summary>
	bool touch=false;
	

	GameObject canvas;
	GameManager gM;

	void OnTriggerEnter2D(Collider2D col)
	{
		if(!touch)
		{
			if(col.gameObject.tag=="Player")
			{
				if(!StaticsVariables.invincible)
				{
					StaticsVariables.nbreKO++;

					// The pads canvas is looked up again in case it was not found at Start.
					if(canvas==null)
					{
						canvas=GameObject.Find("CanvasPads");
					}
					gM.ExtraCanvas=true;
					aS.PlayOneShot(sound);
					if(GetComponent<FollowPath>()!=null)
					{
						GetComponent<FollowPath>().Stop();
					}
					// Without an Animator no animation calls ChargeNiveau, so the end comes at once.
					if(anim!=null)
					{
						anim.SetBool("disparait", true);
					}
					else
					{
						ChargeNiveau();
					}
					
					touch=true;
					StaticsVariables.perso.SetActive(false);
					StaticsVariables.perso.GetComponent<Control_player>().DontSpeakWithPads();
					canvas.SetActive(false);

				}
			}
		}
	}

	public void ChargeNiveau()
	{
		end=true;
		GetComponent<SpriteRenderer>().enabled=false;
	}

	void Update()
	{
		if(end)
		{
			timer+=Time.deltaTime;
			if(timer>.5f)
			{
				gM.ExtraCanvas=false;
				GlobalFunctions.EndOfGame();
				
			}
		}
	}
}
