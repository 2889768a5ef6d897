using UnityEngine;

/// <summary>
/// This touch pad follows a single finger, tracked by fingerId, from its first touch inside the
/// rect until that finger ends.
/// </summary>
public class VirtualGamepad : MonoBehaviour {
	
	private RectTransform rT; // Zone de toucher du pad
	private Vector2 posOrigin; // Position du touché de l'utilisateur
	private Vector2 direction; // Direction du pad en vector2 normal
	private Vector2 moveVector; // Move vector pour savoir le delta du touché depuis l'origine
	private bool move; // Booléen pour savoir si l'utilisateur se déplace ou non sur le pad
	private int ID; // Contient l'ID du premier doigt posé sur l'écran

	public bool posLeft = true; // Définit de quel coté doit ce mettre le pad

	public float sizePadScreenDivisionWidth = 3.0f; // Définit 1/x de l'écran en largeur

	public float sizePadScreenDivisionHeight = 2.0f; // Définit 1/x de l'écran en hauteur

	public float thresholdMoveVector = 100f; // De combien de pixel peut se différencier le pad de son origine

	public bool horizontal = true; // Le pad peut-il se déplacer horizontalement
	public bool vertical = true; // Le pad peut-il se déplacer verticalement

	public bool lineOnCustomTransform; // La line renderer prend la position précisé plus bas
	private Transform customPos;

	public float sizeLineRenderer = 5f;

	public Color colorStart, colorEnd; // Couleurs de start et de fin du line renderer
	private Color colStartLR = new Color(1f,1f,1f,0.2f); // Couleur de start initial (pour pas se prendre la tête sur l'éditor)
	private Color colAlpha = new Color(1f,1f,1f,0f); // Couleur transparente
	public Color colImg = new Color (1f, 1f, 1f, 1f); // Couleur de l'image associée au pad

	private Touch padTouch; // Touché courant associé au pad

	private LineRenderer lR;
	public UnityEngine.UI.Image imgOrigin;

	// Propriété permettant de changer la position du pad par rapport à des boutons du menu

	public Transform CustomPosition
	{
		get
		{
			return customPos;
		}
		set
		{
			customPos = value;
		}
	}

	private void Awake()
	{
		// Pad.Init must run before the layout below, because it may change posLeft and the size
		// divisors.
		if (GetComponent<Pad> () != null) 
		{
			GetComponent<Pad>().Init();
		}
		rT = GetComponent<RectTransform>();
		if (posLeft) 
		{
			rT.anchoredPosition = 
				new Vector2(0.0f,-Screen.height+Screen.height/sizePadScreenDivisionHeight);
		} else 
		{
			rT.anchoredPosition = 
				new Vector2(Screen.width-Screen.width/sizePadScreenDivisionWidth,-Screen.height+Screen.height/sizePadScreenDivisionHeight);
		}
		rT.sizeDelta = new Vector2 (Screen.width/sizePadScreenDivisionWidth,Screen.height/sizePadScreenDivisionHeight);
		lR = GetComponent<LineRenderer>();
		// The line and the origin image start invisible and stay hidden until a touch begins on
		// the pad.
		lR.SetColors(colStartLR,colAlpha);
		imgOrigin.color = colAlpha;
	}

	private bool actif = true;

	private void Update()
	{
		// On a menu pad set to follow a custom transform, input is ignored until that transform is
		// assigned.
		if(lineOnCustomTransform && customPos == null) // Sert uniquement à l'UI du menu 
		{
			return;
		}
		if(actif) // On peut uniquement se servir du pad si la propriété actif est à true
		{	
			if(Input.touchCount > 0)
			{	
				foreach (Touch t in Input.touches)
				{
					int id = t.fingerId;
					// A touch over a UI element that has a current selection abandons this frame,
					// leaving the pad state as it is.
					if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(id) && 
						UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != null)
					{ // Si on passe par un UI element on désactive le pad
						return;
					}
				}
				// After SetActif(false), input resumes only once every finger has been lifted,
				// which sets releasePad, and a new touch is made.
				if(mustReTouch && releasePad) // Si le joueur a relaché les touches pendant qu'on appuyer, il faut donc qu'il reteouche
				{
					mustReTouch = false;
				}

				if (!mustReTouch) 
				{
					if (!move) 
					{
						bool searchDone = false; // Pour les conditions
						int i = 0; // Le doigt à prendre en compte
						// This picks the first finger that began this frame inside the rect; the
						// loop still runs at least once, which is safe because touchCount is above
						// 0 here.
						while (!searchDone) 
						{
							if (Input.GetTouch (i).phase == TouchPhase.Began) 
							{
								if (RectTransformUtility.RectangleContainsScreenPoint (rT, Input.GetTouch (i).position, null)) 
								{
									ID = Input.GetTouch(i).fingerId;
									moveVector = Vector3.zero;
									direction = Vector3.zero;
									posOrigin = Input.GetTouch (i).position;
									move = true;
									searchDone = true;
								}
							}
							i++;
							if (i > Input.touchCount - 1) 
							{
								searchDone = true;
							}
						}

					}
					if (move) 
					{ // Si l'utilisateur appuie sur le pad
						bool fingerFound = false; // Pour les conditions
						// Touch 0 is only a placeholder, and fingerFound stays false if the tracked
						// finger is gone, leaving move true until all touches end.
						padTouch = Input.GetTouch (0);
						for (int j = 0; j < Input.touchCount; j++) 
						{
							if (Input.GetTouch (j).fingerId == ID) 
							{
								padTouch = Input.GetTouch (j);
								fingerFound = true;
								break;
							}
						}
						if (fingerFound) {
							if (padTouch.phase == TouchPhase.Moved) 
							{ // Si l'utilisateur bouge sur le pad
								// direction holds the raw pixel delta, while moveVector keeps that
								// delta clamped to thresholdMoveVector, for example 250 px becomes
								// 100.
								direction = padTouch.position - posOrigin;
								moveVector = direction;
								// Only deltas over 1 px are normalized, so direction can be a
								// sub-unit vector when the finger has barely moved.
								if (direction.magnitude > 1) 
								{ // On set la direction entre 0 inclus et 1 exclus (pas 1 ou -1 mais plutôt 1 ou -0.4 par exemple)
									direction = direction.normalized;
								}
								if (!horizontal) 
								{ // Si le pad ne se déplace pas horizontalement on passe la direction horizontal à 0
									direction.x = 0;
								}
								if (!vertical) 
								{ // Si le pad ne se déplace pas verticalement on passe la direction vertical à 0
									direction.y = 0;
								}
								moveVector = Vector2.ClampMagnitude (moveVector, thresholdMoveVector);
							}
							// The line is drawn every frame while tracking, including frames where
							// the finger is stationary.
							DrawLR();
							if (padTouch.phase == TouchPhase.Ended)
							{ // Quand le joueur arrette d'appuyé sur le pad il devient à nouveau indisponible
								imgOrigin.color = colAlpha;
								lR.SetColors(colAlpha,colAlpha);
								move = false;
							}
						}
					}
				}
			}else // On rend le pad indisponible s'il le faut et on reset les variables associées à la classe
			{
				if(mustReTouch)
				{
					releasePad = true;
				}
				imgOrigin.color = colAlpha;
				lR.SetColors(colAlpha,colAlpha);
				move = false;
			}
		}else // Même chose s'il le faut
		{
			imgOrigin.color = colAlpha;
			lR.SetColors(colAlpha,colAlpha);
			move = false;
			moveVector = Vector2.zero;
		}
		if (mustReTouch) 
		{ // Même chose s'il le faut
			imgOrigin.color = colAlpha;
			lR.SetColors(colAlpha,colAlpha);
			move = false;
			moveVector = Vector2.zero;
		}
	}

	private void DrawLR()
	{
		imgOrigin.color = colImg;
		lR.SetColors(colorStart,colorEnd);
		// A screen point is converted directly, so its z is 0, and z is forced to -5 to keep the
		// line in front.
		Vector3 pos = Camera.main.ScreenToWorldPoint(posOrigin);
		pos = new Vector3(pos.x, pos.y, -5);
		// This ranges from 0 to 1 because moveVector is clamped; for example (50,0)/100 gives
		// (0.5,0), which times 5 is a 2.5-unit line.
		Vector2 normalizedPos = moveVector/thresholdMoveVector;
		if (!lineOnCustomTransform) 
		{ // Par défaut on prend la position du doigt + celle du pad en fonction de la propriété sizeLineRenderer qui sert à adapter pour les grands/petits ecrans
			// The unit direction adds at most one world unit of offset from the touch origin.
			pos = new Vector3(pos.x + direction.x, pos.y + direction.y, -5);
		} else 
		{ // Sinon on prend la position du custompos
			pos = customPos.position;
			pos = new Vector3(pos.x, pos.y, -5);
		}
		Vector3 targetPos = pos + new Vector3(normalizedPos.x, normalizedPos.y,0) * sizeLineRenderer;
		targetPos = new Vector3(targetPos.x, targetPos.y, -5);; // Vector normalisé
		if(!vertical)
		{
			targetPos = new Vector3(targetPos.x,pos.y,-5);
		}
		if(!horizontal)
		{
			targetPos = new Vector3(pos.x,targetPos.y,-5);
		}
		// Pas de NaN
		if(float.IsNaN(targetPos.x))
		{
			targetPos = new Vector3(pos.x,targetPos.y,targetPos.z);
		}
		if(float.IsNaN(targetPos.y))
		{
			targetPos = new Vector3(targetPos.x,pos.y,targetPos.z);
		}

		lR.SetPosition (0, pos);
		lR.SetPosition(1, targetPos);
		// A screen-space position is assigned to the origin image, which matches a
		// screen-space-overlay canvas.
		imgOrigin.gameObject.GetComponent<RectTransform> ().position = posOrigin;
	}

	private bool mustReTouch; // Doit poser le doigt à nouveau
	private bool releasePad; // A relaché la pression sur le pad

	/* DEBUT DES GETTER & SETTER */

	public bool IsMoving()
	{
		return move;
	}

	public bool IsHorizontal()
	{
		return horizontal;
	}

	public bool IsVertical()
	{
		return vertical;
	}

	public Vector2 GetVectorMove()
	{
		return moveVector;
	}

	public Vector2 GetVectorMoveNormalized()
	{
		// With the default threshold of 100, a 50 px drag gives 0.5, and the result never exceeds
		// 1 in magnitude.
		return moveVector / thresholdMoveVector;
	}

	public Vector2 GetDirection()
	{
		return direction;
	}

	public Vector2 GetPosOrigin()
	{
		return posOrigin;
	}

	public void SetPosOrigin (Vector2 pos)
	{
		posOrigin = pos;
	}

	public Touch GetCurrentTouch()
	{
		return padTouch;
	}

	/// <summary>
	/// Deactivating forces a lift and a new touch before the pad responds again.
	/// </summary>
	public void SetActif(bool actif)
	{
		this.actif = actif;
		if (!actif) 
		{
			mustReTouch = true;
			releasePad = false;
		}
	}

	public bool IsActif()
	{
		return actif;
	}

	public bool HasThePlayerReTouch()
	{
		return !mustReTouch;
	}
}
