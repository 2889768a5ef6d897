using UnityEngine;

public class LevelManager : MonoBehaviour {

	public GameObject Load(int IDLevel)
	{
		// The level number is zero-padded to three digits, so 7 becomes "007" and the prefab path
		// is "Levels/Level_007".
		string ID = Helper.ConvertIntToString (IDLevel, 3); // On convertir l'entier de sorte qu'il soit sous forme 001, 007, 013, 179 etc..

		// A missing prefab returns null without changing StaticsVariables.IDLevel, and LoadNext
		// relies on that.
		if (Resources.Load ("Levels/Level_" + ID) == null) 
		{
			Debug.Log("Le level n°"+ID+" n'existe pas.");
			return null;
		}
		GameObject go = Instantiate(Resources.Load("Levels/Level_"+ID)) as GameObject; // Instancie le prefab du level correspondant à l'ID
		go.transform.position = new Vector3(0, 0, 0);
		GameObject fol = new GameObject("Folder Item"); // Instancie un nouvel objet vide qui servira de parent pour tous les items du level
		fol.transform.parent = go.transform; // Lie la hiérarchie de l'objet vide avec le level
		// This must run before the "items" child is destroyed, because it walks that subtree to
		// spawn each item's copy under the folder.
		SetScriptInstantiate (go.transform, fol.transform); // Attribut à chaque items travaillant dans le level le script InstantiatePrefab permettant d'instancier un objet quand l'item est détruit (pour faire revenir l'item notamment)
		// Only the spawned copies under "Folder Item" remain, and this throws if the prefab has no
		// child named "items".
		Destroy (go.transform.FindChild ("items").gameObject);
		StaticsVariables.IDLevel = IDLevel;
		return go;
	}

	public GameObject LoadNext() // Exactement le même principe mais l'ID passé en paramètre est l'ID du prochain level à jouer à l'aide d'un compteur
	{
		// When the next level does not exist, the counter is rolled back and the current level is
		// reloaded, so the last level repeats.
		StaticsVariables.IDLevel++;
		GameObject go = Load (StaticsVariables.IDLevel);
		if (go == null)
		{
			StaticsVariables.IDLevel--;
			go = Load(StaticsVariables.IDLevel);
		}
		return go;
	}

	// Ajoute le script InstantiatePrefab sur les objets dits "items" afin qu'ils puissent s'instancier quand le joueur les détruit sous peine de soucis d'optimisation (ne pas les instancier tous avant de commencer le jeu)
	private void SetScriptInstantiate(Transform t, Transform fol) 
	{
		if (t.GetComponent<IsItem>() != null)
		{
			t.gameObject.AddComponent<InstantiatePrefab>();
			t.GetComponent<InstantiatePrefab>().CreateObj().transform.parent = fol;
		}
		for(int i = 0; i<t.childCount; i++)
		{
			SetScriptInstantiate(t.GetChild(i), fol);
		}
	}
}
