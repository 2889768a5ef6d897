using UnityEngine;

/// <summary>
/// Change material texture offset for distord it, used on camer's plane
/// </summary>
public class BruitCam : MonoBehaviour {

    private float rythme;
    private Material mat;
    private float timer;
    public float minRythme = 0.2f;
    public float maxRythme = 0.2f;
    public float offset = 0.2f;
	// Use this for initialization
	void Start () {
        // Needs a MeshRenderer; the material is instanced per renderer, so the offset jitter stays
        // local to this plane.
        mat = GetComponent<MeshRenderer>().material;
        // Both bounds default to 0.2, which gives a fixed interval until the inspector sets a
        // range.
        rythme = Random.Range(minRythme, maxRythme);
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        if(timer > rythme)
        {
            // A new random interval is drawn after every jump, so the distortion does not pulse at
            // a steady rate.
            rythme = Random.Range(minRythme, maxRythme);
            timer = 0;
            // Offset is drawn independently on each axis within plus or minus offset.
            mat.SetTextureOffset("_MainTex", new Vector2(Random.Range(-offset, offset), Random.Range(-offset, offset)));
        }
	}
}
