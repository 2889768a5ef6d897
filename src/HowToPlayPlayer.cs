/*
 * Drives a tutorial sequence on the player object. On start it records that the tutorial was
 * viewed, connects the player to the pads, forbids jumping and shows entry 0 of listPlanche.
 * Update switches to entry 1 and allows jumping once StaticsVariables.collectable is exactly 1,
 * then from entry 1 to entry 2 when a collectable is held and StaticsVariables.global is true.
 */
using UnityEngine;

public class HowToPlayPlayer : MonoBehaviour 
{
	int IDPlanche;

	public GameObject[] listPlanche;
	public GameObject[] extras;

	Control_player cP;

	void Start()
	{
		Saves.SetViewHowTo();
		cP=GetComponent<Control_player>();
		cP.SpeakWithPads();
		cP.dontJump=true;
		changePlanche(0);
	}

	/// <summary>
	/// Ensures the switch to entry 1 happens only once.
	/// </summary>
	bool gotThe01=false;

	void Update ()
	{
		if(!gotThe01)
		{
			if(IDPlanche!=1)
			{
				if(StaticsVariables.collectable==1)
				{
					gotThe01=true;
					changePlanche(1);
					cP.dontJump=false;
				}
			}
		}

		if(IDPlanche==1 && StaticsVariables.collectable>0)
		{
			if(StaticsVariables.global==true)
			{
				changePlanche(2);
			}
		}
	}

	void changePlanche(int num)
	{
		IDPlanche=num;

		// Only listPlanche[num] and extras[num] stay active; extras is indexed alongside, so it
		// needs at least as many entries as listPlanche.
		for(int i=0;i<listPlanche.Length;i++)
		{
			if(num==i)
			{
				listPlanche[i].SetActive(true);
				extras[i].SetActive(true);
			}
			else
			{
				listPlanche[i].SetActive(false);
				extras[i].SetActive(false);
			}
		}
	}
}
