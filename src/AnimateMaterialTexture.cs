using UnityEngine;

/// <summary>
/// Change the texture array on material
/// </summary>
public class AnimateMaterialTexture : MonoBehaviour {

    private Material mat;
    public Texture[] textures;
    private float timer = 0;
    public float rythme = 0.2f;
    private int id;

	// Use this for initialization
	void Start () {
        // Needs a LineRenderer on the same object; accessing material gives this renderer its own
        // instance, so other users of the material keep their texture.
        mat = GetComponent<LineRenderer>().material;
        // Throws if the textures array is empty.
        mat.SetTexture("_MainTex",textures[0]);
	}
	
	// Update is called once per frame
	void Update () {
	    // With zero or one texture there is nothing to cycle, so the timer never advances.
	    if(textures.Length > 1)
        {
            timer += Time.deltaTime;
            if(timer > rythme)
            {
                // Resetting to zero instead of subtracting drops leftover time, so each frame step
                // lasts slightly over rythme.
                timer = 0;
                id++;
                if(id >= textures.Length)
                {
                    id = 0;
                }
                mat.SetTexture("_MainTex", textures[id]);
            }
        }    
	}
}
