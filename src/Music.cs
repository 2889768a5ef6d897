/*
 * Builds a generative loop. Each time the timer passes rythme seconds, one step of an eight-step
 * bar plays on pooled SoundPlayers. Every bar picks a new transposition of 0 to 4 semitones, and
 * sounds are layered on steps 1, 5 and 8. SetIndexLevel shortens the step length as the level
 * index grows. Start must run first, because it sets rythmeBase and creates the players.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Music : MonoBehaviour
{
    // Parametres (inspector)
    public float rythme = 0.8f; // plus c'est grand plus c'est lent
    public float rythmeMax = 0.4f;

    // variables
    private float rythmeBase;
    private float pitch = 1f;
    private int changePitch;
    private int semi;
    private Timer timer;

    public AudioClip[] listeSon;
    public AudioMixerGroup master;
    public AudioMixerGroup[] mixers;

    public GameObject prefabSoundPlayer;
    public SoundPlayer[] sP;

    private bool contreTemps;

    // Use this for initialization
    void Start ()
    {
        rythmeBase = rythme;
        timer = new Timer();
        timer.Play();

        // Five SoundPlayers are created as children; Update plays through sP[0], sP[2] and sP[4].
        sP = new SoundPlayer[5];
		GameObject go = Instantiate(prefabSoundPlayer);
		go.transform.parent = transform;
		sP[0] = go.GetComponent<SoundPlayer>();

		go = Instantiate(prefabSoundPlayer);
		go.transform.parent = transform;
		sP[1] = go.GetComponent<SoundPlayer>();

		go = Instantiate(prefabSoundPlayer);
		go.transform.parent = transform;
		sP[2] = go.GetComponent<SoundPlayer>();

		go = Instantiate(prefabSoundPlayer);
		go.transform.parent = transform;
		sP[3] = go.GetComponent<SoundPlayer>();

		go = Instantiate(prefabSoundPlayer);
		go.transform.parent = transform;
		sP[4] = go.GetComponent<SoundPlayer>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        timer.Update();
        if (timer.Value > rythme)
        {
            // changePitch cycles 1 to 8: at 8, the next tick resets it to 0 and the increment
            // brings it back to 1.
            if (changePitch > 7)
            {
                if (semi != 0)
                    semi = Random.Range(semi - 4, semi + 4);
                else
                    semi = Random.Range(semi, semi + 5);
                while(semi < 0 || semi > 4)
                {
                    if(semi < 0)
                    {
                        semi = Random.Range(0, semi + 4);
                    }
                    else
                    {
                        semi = Random.Range(semi - 4, 4);
                    }
                }
                pitch = GetSemitone(semi);
                changePitch = 0;
            }
            changePitch++;
            if (changePitch == 8)
                sP[4].PlaySound(listeSon[1], 0.5f, Random.Range(1.7f, 1.8f));
            if(changePitch == 1)
            {
                switch (Random.Range(0, 3))
                {
                    case 0:
                        sP[2].PlaySound(listeSon[2], 0.1f, pitch, mixers[1]);
                        break;
                    case 1:
                        sP[2].PlaySound(listeSon[4], 0.1f, pitch, mixers[1]);
                        break;
                    case 2:
                        sP[2].PlaySound(listeSon[5], 0.1f, pitch, mixers[1]);
                        break;
                }
            }
            if(changePitch == 5)
            {
                switch (Random.Range(1, 4))
                {
                    // Cases start at 1, and Random.Range(1, 4) returns 1..3.
                    case 1:
                        sP[2].PlaySound(listeSon[3], 0.1f, pitch, mixers[1]);
                        break;
                    case 2:
                        sP[2].PlaySound(listeSon[1], 0.1f, pitch, mixers[1]);
                        break;
                    case 3:
                        sP[2].PlaySound(listeSon[5], 0.1f, pitch, mixers[1]);
                        break;
                }
            }
            // Values 16 to 49 out of 0 to 49 pass, so about 68% of steps 5 to 8 play the lead.
            if (changePitch > 4 && Random.Range(0, 50) > 15)
            {
                if(rythme > 0.4f)
                {
                    // Writes the exposed mixer parameter "Delay": a random integer from 80 to 349
                    // at slower tempos, and 35 at fast ones.
                    mixers[0].audioMixer.SetFloat("Delay", Random.Range(80, 350));
                }
                else
                {
                    mixers[0].audioMixer.SetFloat("Delay", 35);
                }
                if (Random.Range(0, 3) == 1)
                    sP[0].PlaySound(listeSon[0], Random.Range(0.2f, 0.4f), pitch + GetSemitone(GenereSemitone()) - 1f, mixers[0]);
                else
                    sP[0].PlaySound(listeSon[0], Random.Range(0.2f, 0.4f), pitch - GetSemitone(GenereSemitone()) + 1f, mixers[0]);
            }
            contreTemps = false;
            // Any overshoot past rythme is dropped, and the next step counts from zero.
            timer.SetValue(0);
        }
    }

    /// <summary>
    /// Linear map from level index to step length. With base 0.8, max 0.4 and five levels, dimenInt
    /// is -0.1, so index 0 gives 0.8 and index 4 gives 0.4. The level count comes from the bonus or
    /// normal challenge list.
    /// </summary>
    public void SetIndexLevel(int index)
    {
        float indexF = index;
        indexF++;
        float dimenInt = 0f;
        if (!StaticsVariables.bonus)
        {
            dimenInt = (rythmeMax - rythmeBase) / (Defi.Defis[Saves.GetIDDefi()].Length - 1);
        }
        else
        {
            dimenInt = (rythmeMax - rythmeBase) / (Defi.DefiBonus[Saves.GetIDDefiBonus()].Length - 1);
        }
        float coeffInt = rythmeBase - dimenInt * 1f;
        rythme = dimenInt * indexF + coeffInt;
    }

    float GetSemitone(int numSemitone)
    {
        // 1.05946 is the twelfth root of 2, the equal-tempered semitone ratio; 4 semitones gives
        // about 1.26.
        return Mathf.Pow(1.05946f, numSemitone);
    }

    int GenereSemitone()
    {
        int numSemitone = 0;
        // Cases 0 and 1 both return 0 (unison), so half the rolls add no interval; cases 2 and 3
        // give a major third (4) or a fifth (7).
        switch (Random.Range(0, 4))
        {
            case 1:
                break;
            case 2:
                numSemitone = 4;
                break;
            case 3:
                numSemitone = 7;
                break;
        }
        return numSemitone;
    }
}
