/*
 * Thin wrapper over the object's AudioSource. PlaySound's optional arguments change a setting only
 * when given, and leave the source's current value otherwise.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundPlayer : MonoBehaviour
{
    AudioSource aS;

    public float Volume
    {
        get
        {
            return aS.volume;
        }
        set
        {
            aS.volume = value;
        }
    }

    public float Pitch
    {
        get
        {
            return aS.pitch;
        }
        set
        {
            aS.pitch = value;
        }
    }

    public AudioMixerGroup Mixer
    {
        get
        {
            return aS.outputAudioMixerGroup;
        }
        set
        {
            aS.outputAudioMixerGroup = value;
        }
    }

    void Start()
    {
        // aS is set only here, so PlaySound and the properties need Start to have run first.
        aS = GetComponent<AudioSource>();
    }

    /// <summary>
    /// NaN and null mean keep the current setting. Values that are given stay on the source for
    /// later calls, and a null clip does nothing at all.
    /// </summary>
    public void PlaySound(AudioClip clip = null, float volume = float.NaN, float pitch = float.NaN, AudioMixerGroup mixer = null)
    {
        if (clip != null)
        {
            if (!float.IsNaN(volume))
                Volume = volume;
            if (!float.IsNaN(pitch))
                Pitch = pitch;
            if (mixer != null)
                Mixer = mixer;
            aS.PlayOneShot(clip);
        }
    }
}
