/*
 * When the player touches this object, by collision or trigger, and its finApparait reports
 * IsApparu, a random clip from sounds plays. It plays at volume 0.8 on a new temporary object that
 * DestroyWhenPlayed removes once playback stops.
 */
using UnityEngine;

public class SoundFin : MonoBehaviour
{
    public AudioClip[] sounds;

    // Use this for initialization
    void Start () {
		
	}

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Player" && GetComponent<finApparait>().IsApparu())
        {
            GameObject soundGO = new GameObject("Sound fin");
            AudioSource aS = soundGO.AddComponent<AudioSource>();
            aS.volume = 0.8f;
            // The integer Random.Range excludes sounds.Length, so any clip index can be picked.
            aS.PlayOneShot(sounds[Random.Range(0, sounds.Length)]);
            soundGO.AddComponent<DestroyWhenPlayed>();
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && GetComponent<finApparait>().IsApparu())
        {
            GameObject soundGO = new GameObject("Sound fin");
            AudioSource aS = soundGO.AddComponent<AudioSource>();
            aS.volume = 0.8f;
            aS.PlayOneShot(sounds[Random.Range(0, sounds.Length)]);
            soundGO.AddComponent<DestroyWhenPlayed>();
        }
    }
}
