using UnityEngine;

/// <summary>
/// Shows, under the timer, the signed difference between the current time and the saved split, then
/// fades out and removes itself through the DestroyAfterSec on the same prefab.
/// </summary>
public class ComparativeTime : MonoBehaviour
{
	float diff;
	float time; // Temps avant la destruction une fois le texte effacé
	int decimals; // Nombre de décimales affichées, comme le timer

	public void SetAttributes(float diff, float time, int decimals)
	{
		this.diff = diff;
		this.time = time;
		this.decimals = decimals;
	}

	public void Run()
	{
		// Slower than the saved split gives a positive difference, shown with its sign, e.g. "+0.6".
		string txt = System.Math.Round(diff, decimals).ToString();
		if (diff > 0)
		{
			txt = "+" + txt;
		}
		DestroyAfterSec fade = GetComponent<DestroyAfterSec>();
		fade.text.text = txt;
		fade.time = time;
		fade.StartFade();
	}
}
