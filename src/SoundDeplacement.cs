/*
 * Drives a movement loop from shared player state. While the parent's Control_player has
 * isSpeakingWithPad set, the pitch tracks velNormalized, and the volume does too when it is 1 or
 * less. The loop starts when the player is grounded and moving.
 */
using UnityEngine;

public class SoundDeplacement : MonoBehaviour
{
    AudioSource aS;
    
    void Start ()
    {
        aS = GetComponent<AudioSource>();
    }
	
	void Update ()
    {
        if (transform.parent.GetComponent<Control_player>().isSpeakingWithPad)
        {
            if (aS.isPlaying && StaticsVariables.velNormalized <= 1f)
            {
                aS.volume = StaticsVariables.velNormalized;
            }

            aS.pitch = StaticsVariables.velNormalized;

            if (StaticsVariables.grounded && StaticsVariables.isMoving && !aS.isPlaying)
            {
                aS.Play();
            }
        }
        else
        {
            if (aS.isPlaying)
            {
                aS.Stop();
            }
        }

        // Checked after the branch above, so it also cancels a Play started earlier in the same
        // frame.
        if (!StaticsVariables.isMoving || StaticsVariables.global || !StaticsVariables.canMove)
        {
            if (aS.isPlaying)
            {
                aS.Stop();
            }
        }
    }
}
