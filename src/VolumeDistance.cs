/*
 * Makes this source's volume a straight line in its distance from StaticsVariables.perso.
 */
using UnityEngine;

public class VolumeDistance : MonoBehaviour
{
	AudioSource aS;
    public float distance = 15f;

	void Start ()
    {
        aS = GetComponent<AudioSource>();
	}
	
	void Update ()
    {
        float dx = Mathf.Abs(StaticsVariables.perso.transform.position.x - transform.position.x);
        float dy = Mathf.Abs(StaticsVariables.perso.transform.position.y - transform.position.y);
        Vector2 dist = new Vector2(dx, dy);
        // With distance 15 the slope is -0.99/14 ≈ -0.0707 and the intercept 1.0707, so volume is
        // 1 at one unit and 0.01 at fifteen.
        float dimenInt = -0.99f / (distance - 1);
        float coeffInt = 1f - dimenInt * 1f;
        aS.volume = dimenInt * dist.magnitude + coeffInt;
	}
}
