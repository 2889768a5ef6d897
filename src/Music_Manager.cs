/*
 * Plays one looping AudioSource per clip in sons, all locked to the DSP clock. One second before
 * each segment boundary, it starts the stems listed in the level's ParametersLevel.listSons at
 * that boundary. At the same boundary it schedules every other playing stem to stop. The first
 * boundary is two seconds after Start.
 */
using UnityEngine;

public class Music_Manager : MonoBehaviour
{
    public AudioClip[] sonsDebut;
    public AudioClip[] sonsMilieu;
    public AudioClip[] sonsFin;
    public AudioClip[] sons;
    public int seuilMilieu = 5;
    public int seuilFin = 15;
    public float bpm = 135;
    public int numBeatsPerSegment = 32;

    double nextEventTime;
    int flip;
    AudioSource[] aS;
    bool running;
    int seuil;

    // Use this for initialization
    void Start()
    {
        aS = new AudioSource[sons.Length];

        for (int i = 0; i < aS.Length; i++)
        {
            GameObject go = new GameObject("Sound");
            go.transform.parent = transform;
            aS[i] = go.AddComponent<AudioSource>();
            aS[i].loop = true;
            aS[i].clip = sons[i];
        }

        nextEventTime = AudioSettings.dspTime + 2.0f;
        running = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!running)
            return;

        double time = AudioSettings.dspTime;

        // Acting one second early gives PlayScheduled and SetScheduledEndTime time to land exactly
        // on the boundary.
        if (time + 1.0f > nextEventTime)
        {
            ParametersLevel pL = GameObject.FindGameObjectWithTag("level").GetComponent<ParametersLevel>();
            for(int i = 0; i < pL.listSons.Length; i++)
            {
                if (!aS[pL.listSons[i]].isPlaying)
                {
                    aS[pL.listSons[i]].PlayScheduled(nextEventTime);
                }
            }
            for (int i = 0; i < aS.Length; i++)
            {
                bool isInList = false;
                for(int y = 0; y < pL.listSons.Length; y++)
                {
                    if(i == pL.listSons[y])
                    {
                        isInList = true;
                        break;
                    }
                }
                if (!isInList)
                {
                    if (aS[i].isPlaying)
                    {
                        aS[i].SetScheduledEndTime(nextEventTime);
                    }
                }
            }
            // 60 / 135 × 32 beats is about 14.22 s between boundaries with the default values.
            nextEventTime += 60.0f / bpm * numBeatsPerSegment;
        }
    }
}
