/*
 * Formatting and scoring helpers: zero padding, clock formatting, and a linear points-for-time
 * scale with its inverse.
 */
using UnityEngine;

public class Helper  {

	/// <summary>
	/// Leading zeros up to nbreLettres characters: (7, 3) gives 007, and longer numbers are
	/// unchanged.
	/// </summary>
	public static string ConvertIntToString(int num, int nbreLettres=3){
		string txt = num.ToString ();
		for(int i = txt.Length; i < nbreLettres;i++){
			txt = "0"+txt;
		}
		return txt;

	}
	/// <summary>
	/// 3725.456 gives hour 1, minutes 2 and seconds 5.46, so 01:02:05.46.
	/// </summary>
	public static string FormatSec(double sec){
		int min =((int)sec) / 60;
		double sec2=sec%60;
		int hour = min / 60;
		min = min % 60;
		sec2 = System.Math.Round (sec2, 2);
		string cat=sec2+"";
		if(sec2<10){
			cat = "0"+cat;
		}
		return ConvertIntToString (hour, 2) + ":" + ConvertIntToString (min, 2) + ":" + cat;
	}
	/// <summary>
	/// Points lie on the line through (tempsMin, ptMax) and the midpoint ((tempsMax+tempsMin)/2,
	/// ptMax/2), halved with integer division, then floored. For 100, 60, 20 and temps 40, a is
	/// -2.5, b is 150, and the result is 50.
	/// </summary>
	public static int GetPointsDefi(int ptMax, int tempsMax, int tempsMin, float temps){
		if (temps >= tempsMax) {
			return 0;
		} else if (temps <= tempsMin) {
			return ptMax;
		} else {
			// on fait ax+b 
			float tMaxTempsMinDiv2 = (tempsMax + tempsMin) / 2;
			float ptMaxDiv2 = (ptMax) / 2;
			float a = (ptMax - ptMaxDiv2) / (tempsMin - tMaxTempsMinDiv2);
			float b = findB (a, tMaxTempsMinDiv2, ptMaxDiv2);
			float res = a * temps + b;
			return ((int)Mathf.Floor (res));
		}
	}
	/// <summary>
	/// Inverse line: for 100, 60, 20 and 50 points, a is -0.4 and b is 60, giving 40. Zero or fewer
	/// points returns 0, not tempsMax.
	/// </summary>
	public static float GetTempsWithPoints(int ptMax, int tempsMax, int tempsMin, int currentPoints){
		if (currentPoints <= 0) {
			return 0f;
		} else if (currentPoints >= ptMax) {
			return tempsMin;
		} else {
			// on fait ax+b 
			float tMaxTempsMinDiv2 = (tempsMax + tempsMin) / 2;
			float ptMaxDiv2 = (ptMax) / 2;
			float a = (tMaxTempsMinDiv2 - tempsMin) / (ptMaxDiv2 - ptMax);
			float b = findB (a, ptMax, tempsMin);
			float res = a * currentPoints + b;
			return res;
		}
	}
	static float findB(float a, float x, float y){
		// y= ax + b 
		//  -> b=y-ax
		return y - (a * x);
	}
	public static long SecondsToMilliseconds(float sec){
		return System.Convert.ToInt64 (sec * 1000);
	}
	public static Vector2 FindDirection(Vector2 currentPosition, Vector2 finalPosition){
		return (finalPosition - currentPosition).normalized;
	}
}
