/*
 * Pages through level thumbnails four at a time. Start creates four buttons in a row, and each
 * Page change refills them from Resources sprites named pathFolder plus a four-digit number. Each
 * filled button gets a 1-based level ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowImg : MonoBehaviour
{
	public string pathFolder = string.Empty;
	public GameObject buttonPrefab;

	int page; //Current page of the screen
	int nbreVignettes = 4;//Nomber of vignettes on the left of the screen
	GameObject[] buttons;

	public int Page { //Change the page, refresh the images
		get
		{
			return page;
		}
		set
		{
			page = value;
			SetVignettes();
		}
	}

	void Start()
	{
		
			Debug.Log("Il y a " + StaticsVariables.nbreLevel + " niveaux.");
			buttons = new GameObject[nbreVignettes];
			for(int i = 0; i < nbreVignettes; i++)
			{
				buttons[i] = Instantiate(buttonPrefab);
				buttons[i].transform.SetParent(transform);
				RectTransform rtBouton = buttons[i].GetComponent<RectTransform>();
				rtBouton.localScale = new Vector3(1f,1f,1f);
				// x = 340*(i+1) - 850 places the buttons at -510, -170, 170 and 510.
				rtBouton.anchoredPosition = new Vector2(340*(i+1)-850,-229f);
			}
			SetVignettes();
	}
	//Set the pictures on the current page
	void SetVignettes() 
	{
		int k = 1;
		bool[] used = new bool[nbreVignettes];
		for(int i = 0; i < used.Length; i++)
		{
			used[i] = false;
		}
		// Page 1 starts at index 4, which is resource number 0005.
		for(int i = page*nbreVignettes; i < StaticsVariables.nbreLevel; i++)
		{
			if(k>nbreVignettes) { //Vignettes are full
				return;
			}
			string txt = (i+1).ToString();
			if (txt.Length == 1) {
				txt = "000" + txt;
			} else if (txt.Length == 2) {
				txt = "00" + txt;
			} else if (txt.Length == 3) {
				txt = "0" + txt;
			}
			string fullPath = pathFolder+txt;
			// A missing resource stops filling and returns before the hide pass below, so the
			// remaining buttons keep their earlier state.
			if(Resources.Load(fullPath)!=null) {
				Sprite sprite = Resources.Load<Sprite> (fullPath);
				Image img = buttons[k-1].GetComponent<Image>(); 
				img.sprite = sprite;
				// Equals i + 1, the number in the resource name.
				buttons[k-1].GetComponent<ButtonLevel>().IDLevel = page*nbreVignettes+k;
				used[k-1]= true;
				buttons[k-1].SetActive(true);
				k++;
			} else {
				Debug.Log("Fichiers de resource inexistant...");
				return;
			}								
		}
		// Hides the buttons left empty when the final page has fewer than four levels.
		for(int i = 0; i < used.Length; i++)
		{
			if(!used[i]) {
				buttons[i].SetActive(false);
			}
		}
	}
		
	public void DecrementPage(){
		if(Page-1 < 0) {
			return;
		}
		Page--;
	}
	public void IncrementPage() {
		// Refuses a page that would start past the last level: with 9 levels, only pages 0 to 2
		// exist.
		if((Page+1) * nbreVignettes >= StaticsVariables.nbreLevel)
		{
			Debug.Log("Il n'y a pas plus de fichier, on quitte la fonction...");
			return;
		}
		Page++;
	}
	
	void Update()
	{
	}
}
