/*
 * Spawns the Items/Porte_dim prefab from Resources at start, with porteDepart's position and
 * rotation and parented to this object; Teleport moves StaticsVariables.perso to porteArrivee. A
 * missing reference only logs a warning.
 */
using UnityEngine;

public class PortesDim : MonoBehaviour 
{
	public Transform porteDepart;
	public Transform porteArrivee;

	string pathPorte="Items/Porte_dim";

	void Start()
	{
		GameObject porteGo=Instantiate(Resources.Load(pathPorte)) as GameObject;
		if(porteDepart!=null)
		{
			porteGo.transform.position=porteDepart.position;
			porteGo.transform.eulerAngles=porteDepart.eulerAngles;
		}

		else
		{
			Debug.LogWarning("La porte de départ n'est pas renseignée.");
		}

		porteGo.transform.parent=gameObject.transform;
	}

	public void Teleport()
	{
		if(porteArrivee!=null)
		{
			StaticsVariables.perso.transform.position=porteArrivee.position;
		}

		else
		{
			Debug.LogWarning("La porte d'arrivee n'est pas renseignée.");
		}
	}
}
