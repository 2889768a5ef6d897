using UnityEngine;

public class PadSearchPlayer : MonoBehaviour {

	private VirtualGamepad pad;

	/// <summary>
	/// pad stays null on objects without a VirtualGamepad, and Update then does nothing.
	/// </summary>
	private void Start ()
	{
		if (GetComponent<VirtualGamepad> () != null) 
		{
			pad = GetComponent<VirtualGamepad> ();
		}
	}
	private void Update () {
		if (pad != null) 
		{
			// The player can be created after this object, so this is retried every frame until
			// both are set.
			if (pad.CustomPosition == null && StaticsVariables.perso != null) 
			{ // Place la left line renderer au joueur (si cette variable est activée sur le pad bien sur)
				pad.CustomPosition = StaticsVariables.perso.transform;
			}
		}
	}
}
