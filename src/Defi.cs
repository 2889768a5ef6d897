/*
 * Holds the fixed challenge tables that GameManager reads by index: for each challenge its titles,
 * its ordered level ids and a row of numbers, plus a parallel set of bonus tables. Saves.GetIDDefi
 * selects a row of Defis and Saves.GetIDDefiBonus a row of DefiBonus. GameManager walks the chosen
 * row from index 0, loading each id in turn. Name, Defis and attributsDefi each have 21 rows, one
 * per challenge index.
 */
using UnityEngine;

public static class Defi  {
	/// <summary>
	/// Each row holds seven strings. In most rows the first five give the same title in English,
	/// French, German, Spanish and Italian, and the last two hold other titles; rows follow the
	/// index noted at their end.
	/// </summary>
	public static readonly string[][] Name =  new string[][] {
		new string[]{"3, 2, 1... GO!","3, 2, 1... GO!","3, 2, 1... GO!","3, 2, 1... GO!","3, 2, 1... GO!","The begining","The begining"}, //0
		new string[]{"It's gonna move","Ça va bouger","Jetzt geht’s rund","Esto va a moverse","Si muove","They're alive!","They're alive!"}, // 1
		new string[]{"Don't lose your head","Ne perd pas le nord","Nicht die Orientierung verlieren","No pierdas el norte","Vai sempre a nord","Round and round","Round and round"}, // 2
		new string[]{"Hit the road","Trace ta route","Geh deinen Weg","Sigue tu camino","Traccia il percorso","向こうに行く","Hit the road"}, // 3
		new string[]{"The mirages way","Le chemin des mirages","Weg der Illusionen","El camino de las ilusiones","La strada dei miraggi","The ghost lane","The ghost lane"}, // 4,
		new string[]{"You're in the good direction","Tu es sur la bonne voie","Du bist auf dem richtigen Weg","Estas por el buen camino","Sulla buona strada","Turn, move and disappear","Turn, move and disappear"},// 5
		new string[]{"Beware of the black holes","Attention aux trous noirs","Aufgepasst auf schwarze Löcher","Cuidado con los agujeros negros","Attenzione ai buchi neri","Beware of the black holes","Beware of the black holes"},	// 6
		new string[]{"The trapped trail","Le sentier piégé","Achtung Fallen","Camino entrampado","Il sentiero trappola","The trapped trail","The trapped trail"},// 7
		new string[]{"Stay calm!","Reste tranquille!","Ruhig bleiben","Espera con tranquilidad!","STAY CALM !","Don't stick!","Don't stick!"},// 8
		new string[]{"Fusion","Fusion","Fusion","Fusión","Fusione","The blend way","The blend way"},// 9
		new string[]{"Be patient","Sois patient","Sei geduldig","Ten paciencia","Sii paziente","They move","They move"},// 10
		new string[]{"Don't give up now!","N'abandonne pas maintenant!","Gib jetzt nicht auf","No abandones!","Non mollare !","Don't give up!","Don't give up!"},// 11
		new string[]{"The forgotten walk","La balade oubliée","Der vergessene Ausflug","El camino olvidado","Il sentiero dimenticato","The forgotten ballad","The forgotten ballad"},		// 12
		new string[]{"You're tracked","Tu es suivi","Du wirst verfolgt","Te estan persiguiendo","Ti seguono","WANTED : NOIR","WANTED : NOIR"},//13
		new string[]{"Climb","Grimpe","Kletter","Salta","Arrampicati","Clouds climber","Clouds climber"},//14
		new string[]{"Fall","Chute","Richtig fallen","Caida","Caduta","Fall down","Fall down"}, //15
		new string[]{"Good Luck with That","Bonne Chance!","Viel Glück!","Buena suerte!","Buona fortuna !","Good Luck with That","Good Luck with That"},//16
		new string[]{"Be Strong","Sois Fort","Sei stark","Sé fuerte","Sii forte","Be Strong","Be Strong"},//17
		new string[]{"Handle the unbearable","Supporter l'insupportable","Das Unerträgliche aushalten","Soportar lo insoportable","Sopportare l'insopportabile","Maybe it's too hard...","Maybe it's too hard..."},	// 18
		new string[]{"The final chapter","La dernière ligne droite","Die letzte Zielgerade","La recta final","L'ultimo rettilineo","Can you finish?","Can you finish?"}, //19
		new string[]{"Thanks for playing","Merci d'avoir joué","Danke fürs Spielen","Gracias por haber jugado","Grazie per aver giocato con noi !","Thanks for playing","Thanks for playing"}		// 20
					           };
	/// <summary>
	/// Level ids in play order. The row length sets how many levels a challenge has; GameManager
	/// sizes its split array from it and ends the run after the last id, so row 14, with three ids,
	/// ends when its third level is finished. Across the rows, ids 1 to 95 each appear once.
	/// </summary>
	public static readonly int[][] Defis = new int[][] {
		new int[]{1,2,3,4,5,6}, // 0
		new int[]{7,8,9,10,11}, // 1
		new int[]{12,13,14,15,16}, // 2
		new int[]{17,18,19,20}, // 3
		new int[]{21,22,23,24,25}, // 4
		new int[]{26,27,28,29,30},// 5
		new int[]{31,32,33,34,35},// 6
		new int[]{36, 37, 38, 39, 40},// 7
		new int[]{41, 42, 43, 44, 45},// 8
		new int[]{46, 47, 48, 49, 50}, // 9
		new int[]{51, 52, 53, 54, 55}, // 10
		new int[]{56, 57, 58, 59, 60}, // 11
		new int[]{61, 62, 63, 64, 65}, // 12
		new int[]{66, 67, 68, 69, 70},// 13
		new int[]{71, 72,73},// 14
		new int[]{74, 75,76},// 15
		new int[]{77, 78,79,80},// 16
		new int[]{81, 82,83,84},// 17
		new int[]{85,86,87,88,89},// 18
		new int[]{90,91,92,93,94},// 19
		new int[]{95}// 20
	};
	/// <summary>
	/// One row of six ints per challenge, aligned with Defis by index; GameManager itself does not
	/// read them.
	/// </summary>
	public static readonly int[][] attributsDefi = new int[][]{
		new int[]{131,10,12,5,8,10},
		new int[]{144,20,26,10,15,20},
		new int[]{138,20,20,10,15,20},
		new int[]{146,30,28,15,23,30},
		new int[]{143,30,25,15,23,30},
		new int[]{163,40,45,20,30,40},
		new int[]{136,40,17,20,30,40},
		new int[]{157,50,39,25,33,50},
		new int[]{144,50,26,25,33,50},
		new int[]{139,75,21,38,57,75},
		new int[]{137,75,19,38,57,75},
		new int[]{170,80,52,40,60,80},
		new int[]{148,80,30,40,60,80},
		new int[]{138,80,20,40,60,80},
		new int[]{172,100,54,50,80,100},
		new int[]{153,100,35,50,80,100},
		new int[]{159,100,41,50,80,100},
		new int[]{164,100,51,50,80,100},
		new int[]{200,100,50,50,80,100},
		new int[]{200,100,60,50,80,100},
		new int[]{9999,1,9999,1,1,1}// gagne des points sur le temps sup , soit discret/normal/dur /...
	};
	/// <summary>
	/// Four titles, one per row of DefiBonus.
	/// </summary>
	public static readonly string[] NameBonus=new string[]{
		"Easy","Easy","Normal","Normal"
	};
	/// <summary>
	/// Bonus runs walk these ids exactly as regular runs walk Defis; rows 1 to 3 use ids that also
	/// occur in Defis.
	/// </summary>
	public static readonly int[][] DefiBonus= new int[][]{
		new int[]{101,102,103,104},//Discret
		new int[]{4,5,6}, // Hunted
		new int[]{7,8,9},//Tormented
		new int[]{10,11,12}// Demon
	};
	/// <summary>
	/// Four identical rows of seven ints, one per bonus challenge, one more column than
	/// attributsDefi.
	/// </summary>
	public static readonly int[][] attributsDefiBonus = new int[][]{
		new int[]{155,120,10,30,80,120,20},//Discret
		new int[]{155,120,10,30,80,120,20},//Discret
		new int[]{155,120,10,30,80,120,20},//Discret
		new int[]{155,120,10,30,80,120,20}//Discret
	};
	/// <summary>
	/// Counts challenges as rows of Defis, 21 here; Name and attributsDefi are indexed the same
	/// way, so a new challenge needs a row in each.
	/// </summary>
	public static int NbreDefi{
		get{
			return Defis.Length;
		}
	}


}
