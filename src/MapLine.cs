/*
 * Builds a fixed row of challenge buttons that shows one page of the normal or bonus challenge
 * list. It colors each button as locked, unlocked or current, and moves a character onto the
 * current one. The page is the saved challenge ID divided by the slot count. Awake creates the
 * buttons, and Update runs RefreshMapLevels once. Each refresh sets flags that make the next
 * Update redraw the connector lines to neighbouring pages through posLine and restart MovePerso.
 * StaticsVariables.bonus selects which saved ID, unlock check and list length each step uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MapLine : MonoBehaviour
{
	/// <summary>
	/// One button per visible slot, reused for every page; Awake sizes it from nbreNiveauVisibles.
	/// </summary>
	GameObject[] mapLevels;

	public GameObject prefabMapLevel;

	public Color colCurrent;
	public Color colDisable = new Color(0.5f,0.5f,0.5f,0.5f);
	public Color colEnable = new Color(1f,1f,1f,1f);

	/// <summary>
	/// Slots per page; used for the array size in Awake and for every page and ID computation.
	/// </summary>
	public int nbreNiveauVisibles = 7;

	int IDPage;
	int lastIDPage;
	/// <summary>
	/// False means the connector lines must be redrawn on the next Update; RefreshMapLevels and
	/// StartCoroutinePerso set it false.
	/// </summary>
	bool line = false;
	/// <summary>
	/// Makes Update perform the first RefreshMapLevels only once; any later refresh needs an
	/// explicit call.
	/// </summary>
	bool firstRefresh = false;

	public GameObject perso;
	/// <summary>
	/// Per-frame step scaled by the normalized direction; it is not scaled by frame time.
	/// </summary>
	public float speed = 0.5f;
	/// <summary>
	/// Request flag that Update consumes, so MovePerso is always started from this component's
	/// Update.
	/// </summary>
	bool startCoroutine = false;

	public GameObject nextLineGO;
	public GameObject previousLineGO;
	LineRenderer nextLine;
	LineRenderer previousL;

	/// <summary>
	/// Handle to the running MovePerso, so a new request can stop the old movement first.
	/// </summary>
	IEnumerator corou;

	/// <summary>
	/// Page-crossing flags. lastPoint marks that the character stood on the last slot, and
	/// firstPoint that it then reached slot 0, so it enters from the left. firstPoint2 and
	/// lastPoint2 mirror this for slot 0 to the last slot, entering from the right.
	/// </summary>
	bool lastPoint = false;
	bool firstPoint= false;
	bool firstPoint2 = false;
	bool lastPoint2 = false;

	/// <summary>
	/// Slot index of the current challenge; MovePerso uses it as its target.
	/// </summary>
	int indexCurrent;

	public Image sPImgBack; 
	public Color[] listColors;

	void Awake()
	{
		// Each channel is drawn between 0.5 and 1, so the highlight stays light.
		colCurrent = new Color(Random.Range(0.5f,1f),Random.Range(0.5f,1f),Random.Range(0.5f,1f));
		nextLine = nextLineGO.GetComponent<LineRenderer>();
		previousL = previousLineGO.GetComponent<LineRenderer>();

		mapLevels = new GameObject[nbreNiveauVisibles];
		if(StaticsVariables.bonus == false)
		{
			// Integer division gives the page: saved ID 9 with 7 slots is page 1, which shows IDs
			// 7 to 13.
			IDPage = Mathf.CeilToInt(Saves.GetIDDefi()/nbreNiveauVisibles);
		}
		else
		{
			IDPage = Mathf.CeilToInt(Saves.GetIDDefiBonus()/nbreNiveauVisibles);
		}
		// Pages beyond the color list keep the existing background color.
		if(listColors.Length>IDPage)
		{
			sPImgBack.color = listColors[IDPage];
		}
		//Defis for the 7 first slide
		for(int i = 0; i < nbreNiveauVisibles; i++)
		{
			mapLevels[i] = Instantiate(prefabMapLevel);
			mapLevels[i].transform.SetParent(transform);
			mapLevels[i].GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);
			mapLevels[i].GetComponent<Image>().color = colDisable;
			mapLevels[i].GetComponent<RectTransform>().localPosition = new Vector3(mapLevels[i].GetComponent<RectTransform>().localPosition.x,mapLevels[i].GetComponent<RectTransform>().localPosition.y,-100f);
			// Global challenge ID of the slot: slot 2 on page 1 with 7 slots is ID 9.
			mapLevels[i].GetComponent<ButtonMap>().SetIDButton = i+IDPage*nbreNiveauVisibles;
			if(StaticsVariables.bonus == false)
			{

				if(Saves.IsDefiUnlock(i+IDPage*nbreNiveauVisibles))
				{
					mapLevels[i].GetComponent<Image>().color = colEnable;
				}
				// Tested after the unlock check, so the current color overrides the enabled color.
				if(Saves.GetIDDefi()==i+IDPage*nbreNiveauVisibles)
				{
					mapLevels[i].GetComponent<Image>().color = colCurrent;
				}
			}
			else
			{
				if(Saves.IsDefiBonusUnlock(i+IDPage*nbreNiveauVisibles))
				{
					mapLevels[i].GetComponent<Image>().color = colEnable;
				}
				if(Saves.GetIDDefiBonus()==i+IDPage*nbreNiveauVisibles)
				{
					mapLevels[i].GetComponent<Image>().color = colCurrent;
				}
			}
		}
	}

	public void StartCoroutinePerso()
	{
		// Defers the move to the next Update; both connectors are hidden and line is reset so
		// posLine draws them again.
		startCoroutine = true;
		previousLineGO.SetActive(false);
		nextLineGO.SetActive(false);
		line = false;
	}

	void Update()
	{
		if(line == false)
		{
			for(int i = 0; i < mapLevels.Length; i++)
			{
				mapLevels[i].GetComponent<RectTransform>().localPosition = new Vector3(mapLevels[i].GetComponent<RectTransform>().localPosition.x,mapLevels[i].GetComponent<RectTransform>().localPosition.y,-100f);
			}
			// posLine waits for the end of the frame, so the button positions it reads reflect
			// this frame's layout.
			StartCoroutine(posLine());
			line = true;
		}

		// The length check skips the refresh when there are zero slots.
		if(firstRefresh == false && mapLevels.Length > 0)
		{
			//Refresh defis with good ID
			RefreshMapLevels();
			firstRefresh = true;
		}

		if(startCoroutine)
		{
			// Stopping the previous MovePerso keeps two coroutines from moving the character at
			// once.
			if(corou != null)
			{
				StopCoroutine(corou);
			}
			corou = MovePerso();
			StartCoroutine(corou);
			startCoroutine = false;
		}
	}

	IEnumerator posLine()
	{
		yield return new WaitForEndOfFrame();
		//LINES
		if(StaticsVariables.bonus == false)
		{
			IDPage = Mathf.CeilToInt(Saves.GetIDDefi()/nbreNiveauVisibles);
		}
		else
		{
			IDPage = Mathf.CeilToInt(Saves.GetIDDefiBonus()/nbreNiveauVisibles);
		}
		// Page 0 has no earlier page. The left connector runs from 20 units to 5.5 units left of
		// slot 0, in world space.
		if(IDPage > 0)
		{
			previousLineGO.SetActive(true);
			previousL.enabled = true;
			previousL.SetPosition(0,new Vector3(mapLevels[0].GetComponent<RectTransform>().position.x-20f,mapLevels[0].GetComponent<RectTransform>().position.y,2f));
			previousL.SetPosition(1,new Vector3(mapLevels[0].GetComponent<RectTransform>().position.x-5.5f,mapLevels[0].GetComponent<RectTransform>().position.y,0f));
		}
		else
		{
			previousL.enabled = false;
		}

		if(StaticsVariables.bonus == false)
		{
			// The line to the next page is shown only when the first challenge of the next page
			// exists and is unlocked. For example, with 7 slots on page 0, that is challenge 7.
			if((IDPage+1)*mapLevels.Length < Defi.Defis.Length && Saves.IsDefiUnlock((IDPage+1)*mapLevels.Length))
			{
				nextLineGO.SetActive(true);
				nextLine.enabled = true;
				nextLine.SetPosition(0,new Vector3(mapLevels[mapLevels.Length-1].GetComponent<RectTransform>().position.x+4f,mapLevels[mapLevels.Length-1].GetComponent<RectTransform>().position.y,2f));
				nextLine.SetPosition(1,new Vector3(mapLevels[mapLevels.Length-1].GetComponent<RectTransform>().position.x+20f,mapLevels[mapLevels.Length-1].GetComponent<RectTransform>().position.y,0f));
			}
			else if ((IDPage+1)*mapLevels.Length < Defi.Defis.Length && Saves.IsDefiUnlock((IDPage+1)*mapLevels.Length)==false && nextLine.enabled)
			{
				nextLine.enabled = false;
			}
			else if(nextLine.enabled)
			{
				nextLine.enabled = false;
			}
		}
		else
		{
			// Same rule, checked against the bonus list length and bonus unlocks.
			if((IDPage+1)*mapLevels.Length < Defi.DefiBonus.Length && Saves.IsDefiBonusUnlock((IDPage+1)*mapLevels.Length))
			{
				nextLineGO.SetActive(true);
				nextLine.enabled = true;
				nextLine.SetPosition(0,new Vector3(mapLevels[mapLevels.Length-1].GetComponent<RectTransform>().position.x+4f,mapLevels[mapLevels.Length-1].GetComponent<RectTransform>().position.y,2f));
				nextLine.SetPosition(1,new Vector3(mapLevels[mapLevels.Length-1].GetComponent<RectTransform>().position.x+20f,mapLevels[mapLevels.Length-1].GetComponent<RectTransform>().position.y,0f));
			}
			else if ((IDPage+1)*mapLevels.Length < Defi.DefiBonus.Length && Saves.IsDefiBonusUnlock((IDPage+1)*mapLevels.Length)==false && nextLine.enabled)
			{
				nextLine.enabled = false;
			}

			else if(nextLine.enabled)
			{
				nextLine.enabled = false;
			}
		}
	}

	public void RefreshMapLevels()
	{
		if(mapLevels.Length>0) {
			if (StaticsVariables.bonus == false) {
				IDPage = Mathf.CeilToInt (Saves.GetIDDefi () / nbreNiveauVisibles);
			} else {
				IDPage = Mathf.CeilToInt (Saves.GetIDDefiBonus () / nbreNiveauVisibles);
			}
			//Change page
			if (IDPage != lastIDPage) {
				colCurrent = new Color (Random.Range (0.5f, 1f), Random.Range (0.5f, 1f), Random.Range (0.5f, 1f));
				if(listColors.Length>IDPage)
				{
					sPImgBack.color = listColors[IDPage];
				}
				lastIDPage = IDPage;			
			} 

			
			for(int i = 0; i < mapLevels.Length; i++)
			{
				mapLevels[i].GetComponent<RectTransform>().localPosition = new Vector3(mapLevels[i].GetComponent<RectTransform>().localPosition.x,mapLevels[i].GetComponent<RectTransform>().localPosition.y,-100f);
		
				// Labels are 1-based: ID 0 shows "1".
				mapLevels[i].transform.FindChild("Text").GetComponent<Text>().text =  (i+IDPage*nbreNiveauVisibles + 1).ToString();
				mapLevels[i].GetComponent<ButtonMap>().SetIDButton = i+IDPage*nbreNiveauVisibles;

				if(StaticsVariables.bonus == false)
				{
					// Slots past the last challenge are hidden, so the final page can show fewer
					// buttons.
					if(i+IDPage*nbreNiveauVisibles >= Defi.NbreDefi)
					{
						mapLevels[i].SetActive(false);
					}
					else if(i+IDPage*nbreNiveauVisibles == Saves.GetIDDefi()) //Personnage à cet ID
					{
						mapLevels[i].SetActive(true);
						mapLevels[i].GetComponent<Image>().color = colCurrent;

						//POSITIONNER PERSONNAGE
						if(i == mapLevels.Length-1)
						{
							lastPoint = true;
						}

						if(lastPoint)
						{
							if(i == mapLevels.Length-2)
							{
								lastPoint = false;
							}
							if(i == 0)
							{
								firstPoint = true;
							}
						}

						// Mirror case: slot 0 sets firstPoint2 and slot 1 clears it. Reaching slot
						// 6 while it is still set raises lastPoint2.
						if(i == 0)
						{
							firstPoint2 = true;
						}

						if(firstPoint2)
						{
							if(i == 1)
							{
								firstPoint2 = false;
							}
							if(i == mapLevels.Length-1)
							{
								lastPoint2 = true;
							}
						}
						// startCoroutine makes Update launch MovePerso toward this slot.
						indexCurrent = i;
						startCoroutine = true;
					}
					else if(Saves.IsDefiUnlock(i+IDPage*nbreNiveauVisibles))
					{
						mapLevels[i].SetActive(true);
						mapLevels[i].GetComponent<Image>().color = colEnable;
					}
					else
					{
						mapLevels[i].SetActive(true);
						mapLevels[i].GetComponent<Image>().color = colDisable;
					}
				}
				else
				{
					// Bonus mode applies the same rules against the bonus list and bonus save.
					if(i+IDPage*nbreNiveauVisibles >= Defi.DefiBonus.Length)
					{	
						mapLevels[i].SetActive(false);
					}
					else if(i+IDPage*nbreNiveauVisibles == Saves.GetIDDefiBonus()) //Personnage à cet ID
					{
						mapLevels[i].SetActive(true);
						mapLevels[i].GetComponent<Image>().color = colCurrent;

						//POSITIONNER PERSONNAGE
						if(i == mapLevels.Length-1)
						{
							lastPoint = true;
						}

						if(lastPoint)
						{
							if(i == mapLevels.Length-2)
							{
								lastPoint = false;
							}
							if(i == 0)
							{
								firstPoint = true;
							}
						}

						if(i == 0)
						{
							firstPoint2 = true;
						}
						if(firstPoint2)
						{
							if(i == 1)
							{
								firstPoint2 = false;
							}
							if(i == mapLevels.Length-1)
							{
								lastPoint2 = true;
							}
						}
						indexCurrent = i;
						startCoroutine = true;
					}
					else if(Saves.IsDefiBonusUnlock(i+IDPage*nbreNiveauVisibles))
					{
						mapLevels[i].SetActive(true);
						mapLevels[i].GetComponent<Image>().color = colEnable;
					}
					else
					{
						mapLevels[i].SetActive(true);
						mapLevels[i].GetComponent<Image>().color = colDisable;
					}
				}
			}
			// Makes the next Update redraw the connector lines for the page just shown.
			line = false;
		}
	}

	public void ClickOnButton(int idButton)
	{
		// Passes the slot's challenge ID to the DefiPanel on the parent object.
		transform.parent.GetComponent<DefiPanel>().GoToDefi(idButton);
	}

	IEnumerator MovePerso()
	{
		// Waiting for the end of the frame lets the button positions settle before they are read.
		yield return new WaitForEndOfFrame();
		// Target is 1.5 units above the current button; assigning to a Vector2 drops the z value.
		Vector2 posFinale = new Vector3(mapLevels[indexCurrent].transform.position.x,mapLevels[indexCurrent].transform.position.y+1.5f,perso.transform.position.z);

		// Page-crossing entry: the character jumps to x = -30 at the target height. Both left-side
		// flags are cleared, so the jump happens only once.
		if(firstPoint)
		{
			perso.transform.position = new Vector3(-30f,posFinale.y);
			lastPoint = false;
			firstPoint = false;
		}

		if(lastPoint2)
		{
			// Entry from the right starts 10 world units past the screen's right edge.
			perso.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0)).x+10f,posFinale.y);
			lastPoint2 = false;
			firstPoint2 = false;
		}

		bool finish = false;
		// Normalized, so each frame's step is speed long while both axes move; each axis finishes
		// on its own.
		Vector2 direction = posFinale - (Vector2)perso.transform.position;
		direction = direction.normalized;
		bool leftOk = false;
		bool upOk = false;

		// An axis with no movement counts as done from the start, since its overshoot test below
		// could never pass.
		if(direction.x == 0)
		{
			leftOk = true;
		}
		if(direction.y == 0)
		{
			upOk = true;
		}
		while(finish == false)
		{
			if(leftOk == false)
			{
				perso.transform.position += new Vector3(direction.x*speed,0,0);
			}
			if(upOk == false)
			{
				perso.transform.position += new Vector3(0,direction.y*speed,0);
			}

			//LeftOk ?
			if(direction.x < 0 && perso.transform.position.x <= posFinale.x)
			{
				leftOk = true;
			}
				
			else if(direction.x > 0 && perso.transform.position.x >= posFinale.x)
			{
				leftOk = true;
			}

			//UpOk
			if(Mathf.Approximately(perso.transform.position.y,posFinale.y))
			{
				upOk = true;
			}
			else if(direction.y > 0 && perso.transform.position.y >= posFinale.y)
			{
				upOk = true;
			}

			else if(direction.y < 0 && perso.transform.position.y <= posFinale.y)
			{
				upOk = true;
			}

			//MouvementFini
			if(leftOk)
			{
				perso.transform.position = new Vector3(posFinale.x,perso.transform.position.y,perso.transform.position.z);//To resolve imprecision
			}
			if(upOk)
			{
				perso.transform.position = new Vector3(perso.transform.position.x,posFinale.y,perso.transform.position.z);
			}
			if(leftOk && upOk)
			{
				finish = true;
			}
			// One step per frame; the loop exits on the frame after both axes are done.
			yield return null;
		}
		yield break;
	}
}
