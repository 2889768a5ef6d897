/*
 * Rotates the object about z through the angles list, one entry per turn, with FixedUpdate
 * starting each turn either on a free-running timer or after contact reported through onContact
 * and collision. FixedUpdate decides when a turn begins and clears stop; the Rotate coroutine
 * picks the next index, steps the tracked angle by speed degrees per physics step until it passes
 * the target, carries the contacted transform around the pivot, and sets stop back to true. While
 * stop is false FixedUpdate starts no other turn and its timers do not advance.
 * StaticsVariables.pauseItems cancels a running turn, and an optional child sound plays only while
 * turning.
 */
using UnityEngine;
using System.Collections;

public class FastRotate : MonoBehaviour, IContact
{
    /// <summary>
    /// Target z angles in degrees; the first entry sets the starting angle, and with fewer than two
    /// entries no turn ever starts.
    /// </summary>
    public float[] angles;
    /// <summary>
    /// Seconds between turns, counted only while no turn is running.
    /// </summary>
    public float rythme=1f;
    /// <summary>
    /// Degrees added per physics step, not scaled by elapsed time.
    /// </summary>
    public float speed=15f;
    public float offset;

    /// <summary>
    /// Direction through angles in ping-pong mode, true meaning rising indices.
    /// </summary>
    public bool pingUp=true;
    /// <summary>
    /// True while no turn is running; FixedUpdate clears it when starting a turn, and Rotate or the
    /// pause branch sets it again.
    /// </summary>
    private bool stop=true;
    float timer;

    /// <summary>
    /// When set, turns depend on onContact instead of the free-running timer.
    /// </summary>
    public bool colPlayer;
    /// <summary>
    /// With colPlayer, allows one turn per contact, fired after rythmeContact seconds of contact.
    /// </summary>
    public bool moveOnlyWithContact;
    /// <summary>
    /// Keeps StaticsVariables.invincible true during a turn while contact lasts.
    /// </summary>
    public bool invincibleWhenMove;
    public bool pingPong;
    public bool jumpToBegining;
    /// <summary>
    /// Latched once the single turn of the current contact has fired; cleared when contact ends.
    /// </summary>
    bool triggerOnlyContact;
    /// <summary>
    /// Seconds of contact needed before the first turn of a contact.
    /// </summary>
    private float rythmeContact=0.4f;
    float timerContact=0;
    bool offsetOk;
    float timerOffset;
    int currentAngle=0;

    /// <summary>
    /// Unwrapped z angle tracked by the class; turns compare against this field, not
    /// transform.eulerAngles, which Unity reports in the 0 to 360 range.
    /// </summary>
    Vector3 angle=Vector3.zero;

    //Triggers
    bool _stopTurnPlayer;
    /// <summary>
    /// When true, turns no longer move the contacted transform.
    /// </summary>
    public bool StopTurnPlayer
    {
        get{return _stopTurnPlayer;}
        set{_stopTurnPlayer=value;}
    }

    /// <summary>
    /// The class only reads onContact and collision; their setters are public.
    /// </summary>
    bool _onContact;
    public bool onContact
    {
        get{return _onContact;}
        set{_onContact=value;}
    }
    Transform _collision;
    public Transform collision
    {
        get{return _collision;}
        set{_collision=value;}
    }

    AudioSource aS;

    Vector2 lastHitPoint=Vector2.zero;

    // Use this for initialization
    void Start()
    {
        // The sound child is optional; without it the audio block in FixedUpdate is skipped.
        if(transform.FindChild("sound_tournante")!=null)
        {
            aS=transform.FindChild("sound_tournante").GetComponent<AudioSource>();
        }
        if(angles.Length>0)
        {
            angle=new Vector3(0,0,angles[0]);
            transform.eulerAngles=angle;
        }
        // Starting past rythme means the first contact waits only for rythmeContact, not a full
        // rythme.
        if(colPlayer)
        {
            timer=rythme+1;
        }
    }
    void FixedUpdate()
    {

        if (!StaticsVariables.pauseItems) 
        {
            // Nothing is timed while a turn runs or when there is a single angle.
            if(angles.Length>1 && stop)
            {
                if(!offsetOk)
                {
                    // A positive offset holds back the first turn by that many seconds of unpaused
                    // time.
                    if(offset>0)
                    {
                        timerOffset+=Time.deltaTime;
                        if(timerOffset>offset)
                        {
                            offsetOk=true;
                        }
                    }
                    else
                    {
                        // A zero or negative offset takes effect at once by pre-advancing the
                        // timer by its size, e.g. rythme 1 and offset -0.4 start the timer at 0.4,
                        // so the first timed turn comes after about 0.6 s.
                        timer+=Mathf.Abs(offset);
                        offsetOk=true;
                    }
                }

                if(offsetOk)
                {
                    if(colPlayer)
                    {
                        if(onContact)
                        {
                            // timerContact is not reset after a turn in this branch, so once
                            // rythmeContact has passed in a contact, only rythme spaces further
                            // turns.
                            if(!moveOnlyWithContact)
                            {
                                timer+=Time.deltaTime;
                                timerContact+=Time.deltaTime;
                                if(timer>rythme && timerContact>rythmeContact)
                                {
                                    timer=0;
                                    stop=false;
                                    StartCoroutine("Rotate");
                                }
                            }
                            else if(!triggerOnlyContact)
                            {
                                timerContact+=Time.deltaTime;
                                if(timerContact>rythmeContact)
                                {
                                    timerContact=0;
                                    triggerOnlyContact=true;
                                    stop=false;
                                    StartCoroutine("Rotate");
                                }
                            }

                        }
                        else
                        {
                            // Leaving contact restores the state Start sets up: contact time at
                            // zero and the timer already past rythme.
                            timerContact=0;
                            timer=rythme+1;
                            if(moveOnlyWithContact)
                            {
                                triggerOnlyContact=false;
                            }
                        }
                        
                    }
                    else
                    {
                        // Without colPlayer the object turns every rythme seconds regardless of
                        // contact.
                        timer+=Time.deltaTime;
                        if(timer>rythme)
                        {
                            timer=0;
                            stop=false;
                            StartCoroutine("Rotate");
                        }
                    }
                }
            }
        } 
        else 
        {
            // Pausing kills a turn mid-step; stop is reset, as at the end of a turn, so the next
            // turn starts after unpausing.
            StopAllCoroutines();
            if(!stop)
            {
                // The coroutine's own clearing of invincibility never runs once it is stopped, so
                // it is done here.
                if(invincibleWhenMove)
                {
                    StaticsVariables.invincible=false;
                }
                stop=true;
            }
        }
        
        // The sound follows stop on each physics step: playing during a turn, silent otherwise.
        if(aS!=null)
        {
            if(stop)
            {
                if(aS.isPlaying)
                {
                    aS.Stop();
                }
            }
            else
            {
                if(!aS.isPlaying)
                {
                    aS.Play();
                }
            }
        }
        
    }

    IEnumerator Rotate()
    {
        // The next target index is chosen before any movement.
        if(!pingPong)
        {
            currentAngle++;
            if(currentAngle>=angles.Length)
            {
                // A plain loop wraps to index 0 and turns back through the angles, e.g. 0, 90, 180
                // and then back down to 0.
                if(!jumpToBegining)
                {
                    currentAngle=0;
                }
                else
                {
                    // jumpToBegining instead snaps to angles[0] without turning and makes
                    // angles[1] the target.
                    angle=new Vector3(0,0,angles[0]);
                    transform.eulerAngles=angle;
                    currentAngle=1;
                }
            }
        }
        else
        {
            if(pingUp)
            {
                currentAngle++;
                if(currentAngle>=angles.Length)
                {
                    // E.g. with three angles, rising past index 2 gives index 1, and falling below
                    // 0 gives index 1.
                    pingUp=false;
                    // At either end the direction flips and the index steps back past the end angle
                    // it just reached, so the end angle is not repeated.
                    currentAngle-=2;
                }
            }
            else
            {
                currentAngle--;
                if(currentAngle<0)
                {
                    currentAngle+=2;
                    pingUp=true;
                }
            }
        }

        bool finish=false;
        bool up=false;

        // The direction is chosen once per turn by comparing the tracked angle with the target.
        if(angle.z<angles[currentAngle])
        {
            up=true;
        }


        while(!finish)
        {
            // Invincibility follows contact on every step of the turn.
            if(invincibleWhenMove && onContact)
            {
                StaticsVariables.invincible=true;
            }
            else if(invincibleWhenMove && !onContact)
            {
                StaticsVariables.invincible=false;
            }


            if(up)
            {
                angle.z+=speed;
            }
            else
            {
                angle.z-=speed;
            }
            
            // The orientation before this step is kept to measure how far the step turned.
            Vector3 tempEuler=transform.eulerAngles;

            transform.eulerAngles=angle;

            if(up)
            {
                // The turn ends only on passing the target and is then snapped back onto it, e.g.
                // from 0 to 90 at speed 15 the sixth step reaches exactly 90, and the seventh
                // gives 105 and is snapped to 90.
                if(angle.z>angles[currentAngle])
                {
                    finish=true;
                    angle=new Vector3(0,0,angles[currentAngle]);
                    transform.eulerAngles=angle;
                }

            }
            else
            {
                if(angle.z<angles[currentAngle])
                {
                    finish=true;
                    angle=new Vector3(0,0,angles[currentAngle]);
                    transform.eulerAngles=angle;
                }
            }
            
            // tempEuler now holds before minus after, so its negated z is this step's turn.
            tempEuler-=transform.eulerAngles;

            // The contacted transform orbits the pivot by the same amount, keeping its place
            // relative to the object.
            if(onContact && collision!=null && !StopTurnPlayer)
            {
                collision.transform.RotateAround(transform.position,new Vector3(0,0,1), tempEuler.z*-1);
            }

            yield return new WaitForFixedUpdate();

        }

        // Clears invincibility and lets FixedUpdate start timing the next turn.
        if(invincibleWhenMove)
        {
            StaticsVariables.invincible=false;
        }

        stop=true;
    }
}
