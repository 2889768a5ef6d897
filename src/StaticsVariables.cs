using UnityEngine;
using System.Collections;

/// <summary>
/// This is global mutable state shared across scenes, and it is never reset by scene loads.
/// </summary>
public static class StaticsVariables 
{
	public static GameObject perso;
	/// <summary>
	/// This must match the number of Levels/Level_NNN prefabs.
	/// </summary>
	public static int nbreLevel = 38; // Le nombre de levels dans le jeu

	public static int mode = 0; // Défini le mode de jeu pour les challenges
	public static bool bonus = false; // Défine s'il y a un bonus actif ou non pour le joueur

	public static bool inverseEuler = false; // Permet de savoir si le joueur est retourné à l'envers ou non

	public static bool grounded = false; // Lorsque le perso touche le sol
	public static bool canMove = true; // Lorsque le perso peut se déplacer
	public static bool invincible = false; // Lorsque le perso est invincible
	public static bool canJump = true; // Le perso peut sauter
	public static bool isMoving = false; // Le perso bouge
	public static bool global = true; // Permet de savoir si on utilise uniquement les coins du niveau pour le niveau actuel
	public static bool pauseItems = false; // == isNearBorder

	public static int IDLevel = 1; // ID level actuel
	/// <summary>
	/// finApparait resets this to zero in its Start.
	/// </summary>
	public static int collectable = 0; // Nbre de collectable récupéré (utilisé dans le niveau pour vérifier s'il on les a tous)
	public static float tempsLastRun = 0.0f; // Dernière run en date

	// SCREEN STATE\\
	// 0 == jeu
	// 1 == défaite
	// 2 == victoire
	// 3 == option / 4 == Menu Pause

	public static int menuCurrentScreenState = 0; // (TITLE, PLAY, CREDITS, OPTIONS, SHARE, LEVEL SELECT, CUSTOMIZE, DEFIS)
	public static int menuCurrentLevel = 1;

	// Worlds :
	// 1 - 10 WATERFALL WORLD
	// 11 - 20 OASIS WORLD
	// 21 - 30 RIVER VALLEY
	// 31 - 38 GOLDEN CITY

	// 35 - 38 IMPOSSIBLE LEVELS

	public static Color medalBaseCol = new Color(0.38f, 0.38f, 0.38f, 0.5f);
	public static Color bronzeCol = new Color(1f, 0.56f, 0.1f);
	public static Color silverCol = new Color(0.93f, 0.93f, 0.93f);
	public static Color goldCol = new Color(1f, 0.95f, 0.35f);

	public static int nbreKO = 0; // Nombre de fois où le joueur a perdu

	/// <summary>
	/// Being readonly, this cannot be changed at runtime.
	/// </summary>
	public static readonly int nbreLevelBeforeAds = 10; // Nombre de levels avant affichage des pubs de la vidéo
	public static int nbreLvlPasse = 0; // Nombre de levels passés actuellement

	public static bool hasNewHighscore = false;
	public static int nbreCoinsForUnlock = 50; // Nombre de pièces requis pour débloquer un défi bonus
	public static float velNormalized = 0f; // Vitesse normalisée pour animer le perso de l'UI menu

	public static ArrayList listeTrad = new ArrayList();
}
