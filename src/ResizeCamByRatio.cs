using UnityEngine;

public class ResizeCamByRatio : MonoBehaviour {

	private void Start()
	{ // Cette méthode replace les layout qui ont des sprites qui sont rognés sur Ipad ou autres tablette, changer manuellement les size de la cam, se déclenche pour deux ratios seulement, 16/9 et 4/3
		// Aspect ratios at 1.51 and above keep the scene's camera size.
		if(Camera.main.aspect >= 1.7) 
		{
			// Do nothing
		}else if(Camera.main.aspect >= 1.51) 
		{
			// Do nothing
		}
		else if(Camera.main.aspect >= 1.4) 
		{
			// Aspects from 1.4 up to 1.51 use 18.5, and anything lower, such as 4:3 at about 1.33,
			// uses 22.
			Camera.main.orthographicSize = 18.5f;
		}
		else 
		{
			Camera.main.orthographicSize = 22;
		}
	}
}
