using UnityEngine;

public class Pad : MonoBehaviour {

	private VirtualGamepad gP;
	public bool glisse = true; // Détermine si on est dans un challenge glicel, définit par l'appui sur le pad et non le glissé

	/// <summary>
	/// This must run before VirtualGamepad reads posLeft and the size fields in its Awake, which is
	/// why that Awake calls it first.
	/// </summary>
	public void Init() // Init appelée après l'awake du gamepad
	{
		gP = GetComponent<VirtualGamepad>();

		// Outside slide mode the pad takes half the width and the full height, on the side chosen
		// from the handedness setting.
		if (!glisse && !Saves.IsGauche())
		{
			gP.posLeft = false;
			gP.sizePadScreenDivisionWidth = 2.0f;
			gP.sizePadScreenDivisionHeight = 1.0f;
		}
		if (!glisse && Saves.IsGauche())
		{
			gP.posLeft = true;
			gP.sizePadScreenDivisionWidth = 2.0f;
			gP.sizePadScreenDivisionHeight = 1.0f;
		}
		if (glisse && !Saves.IsGauche())
		{
			gP.posLeft = true;
		}
		if (glisse && Saves.IsGauche())
		{
			gP.posLeft = false;
		}
	}

}
