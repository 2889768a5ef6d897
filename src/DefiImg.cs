/*
 * Cycles a UI Image through screenshots of the current challenge's levels at random intervals;
 * RefreshImg reloads the sprites for the saved challenge id and restarts the ChangeImage
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DefiImg : MonoBehaviour 
{
    private string path = "Shots/Shot_Level_";
	private Sprite[] tabSprite;
	private float delayTimer; 
	public float delayMin = 1;
	public float delayMax = 5;
	private float timer = 1;
	private Image img;
	private int indexSprite;

	void Awake () 
	{
		img = GetComponent<Image>();
	}

	public void RefreshImg()
	{
		RemplirTableau();

		StopAllCoroutines();
        // delayTimer never exceeds delayMax, so the first frame passes the check and a sprite
        // shows at once.
        timer = delayMax;


		// Starting past the end makes the first increment wrap to 0, e.g. with 3 sprites, 4
		// becomes 0.
		indexSprite = tabSprite.Length;
		StartCoroutine(ChangeImage());
	}

	private void RemplirTableau ()
	{
        tabSprite = new Sprite[Defi.Defis[Saves.GetIDDefi()].Length];
		

        for (int i = 0; i < Defi.Defis[Saves.GetIDDefi()].Length; i++)
		{
            string numLevelStr = Helper.ConvertIntToString(Defi.Defis[Saves.GetIDDefi()][i], 4);
            tabSprite[i] = Resources.Load<Sprite>(path + numLevelStr);
		}
	}

	private IEnumerator ChangeImage ()
	{
		bool finish = false;
		while(!finish)
		{	
			timer += Time.deltaTime;
			if(timer > delayTimer)
			{
				if(tabSprite.Length > 1)
				{
					indexSprite++;
					if(indexSprite >= tabSprite.Length)
					{
						indexSprite = 0;
					}
				}
				else
				{
					indexSprite = 0;
				}
			
							
				img.sprite = tabSprite[indexSprite];

				delayTimer = Random.Range(delayMin, delayMax);
				timer = 0;

			}
			yield return null;
		}
	}

}
