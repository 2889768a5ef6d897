/*
 * When this object's trigger meets an object tagged "collectable", it plays the clip at a random
 * pitch between 0.5 and 1 and spawns the particle prefab there for one second. It then destroys
 * the pickup and raises the shared collectable count.
 */
using UnityEngine;

public class ColWithCollectables : MonoBehaviour
{
    public AudioClip sound;

    AudioSource aS;

    public GameObject parCollectable;

    // Use this for initialization
    void Start()
    {
        aS = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "collectable")
        {
            aS.pitch = Random.Range(0.5f, 1f);
            aS.PlayOneShot(sound);
            GameObject par = Instantiate(parCollectable, col.transform.position, Quaternion.identity) as GameObject;
            Destroy(par, 1f);
            Destroy(col.gameObject);
            StaticsVariables.collectable++;
        }
    }
}
