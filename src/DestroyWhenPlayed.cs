using UnityEngine;

/// <summary>
/// Removes its GameObject once its AudioSource stops, so one-shot sound objects free themselves.
/// </summary>
public class DestroyWhenPlayed : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
    {
        if(GetComponent<AudioSource>() != null)
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                Destroy(gameObject);
            }
        }
	}
}
