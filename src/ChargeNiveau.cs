/*
 * Reacts to the player touching this object, by collision or by trigger with the same logic, by
 * asking the scene's GameManager to load the next level, reload, or load a chosen level. The
 * GameManager is looked up in Start, and looked up again on contact if it is still missing. An
 * object flagged fin acts only once its finApparait component reports IsApparu. In mode 1 it
 * returns to the menu instead.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Advertisements;

using UnityEngine.Purchasing;

public class ChargeNiveau : MonoBehaviour{
	public bool reload;
	public bool load;
	/// <summary>
	/// Defaults to StaticsVariables.IDLevel when the component is created; a value serialized in
	/// the Inspector replaces it.
	/// </summary>
	public int ID=StaticsVariables.IDLevel;
	public bool fin;
	public bool loadNext=true;
	GameManager gM;
	void Start(){
		gM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.tag=="Player"){
			if(gM==null){
				Debug.LogWarning("Le GameManager n'existe pas, mais "+this.gameObject.name+" essaie de l'appeler. On essaie de le récuperer.");
				gM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
				if(gM==null){
					Debug.LogError("Il n'existe pas dans la scène");
				}else{
					Debug.Log("GameManager récupéré");
				}
			}
			if(gM!=null){
				if(fin){
					if(GetComponent<finApparait>().IsApparu()){
						if(StaticsVariables.mode!=1){
							// The flags are independent; if several are set, each one starts its
							// own load in this order, and the last load wins.
							if(loadNext){
								gM.LoadNext ();
							}
							if(reload){
								gM.Load (StaticsVariables.IDLevel);
							}
							if(load){
								gM.Load (ID);
							}

						}else{
							StaticsVariables.menuCurrentScreenState=2;
							gM.LoadScene("Menu");
						}
					}

				}else{
					if (loadNext) {
						gM.LoadNext ();
					}
					// Outside a fin object a reload counts a failure in nbreKO, then restarts the
					// current level through GlobalFunctions.EndOfGame.
					if (reload) {
						StaticsVariables.nbreKO++;
						GlobalFunctions.EndOfGame ();
					}
					if(load){
						gM.Load (ID);
					}
				}

			}
		}
	}
	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag=="Player"){
			if(gM==null){
				Debug.LogWarning("Le GameManager n'existe pas, mais "+this.gameObject.name+" essaie de l'appeler. On essaie de le récuperer.");
				gM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
				if(gM==null){
					Debug.LogError("Il n'existe pas dans la scène");
				}else{
					Debug.Log("GameManager récupéré");
				}
			}
			if(gM!=null){
				if(fin){
					if(GetComponent<finApparait>().IsApparu()){
						if(StaticsVariables.mode!=1){
							if(loadNext){
								gM.LoadNext ();
							}
							if(reload){
								gM.Load (StaticsVariables.IDLevel);
							}
							if(load){
								gM.Load (ID);
							}

						}else{
							StaticsVariables.menuCurrentScreenState=2;
							gM.LoadScene("Menu");
						}
					}

				}else{
					if (loadNext) {
						gM.LoadNext ();
					}
					if (reload) {
						StaticsVariables.nbreKO++;
						GlobalFunctions.EndOfGame ();
					}if(load){
						gM.Load (ID);
					}
				}
			}
		}
	}
}
