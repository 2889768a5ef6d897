/*
 * Makes a platform fade, vanish with its colliders turned off, and come back after timeApparait.
 * With whenPlayerCollide false it cycles on a timer after an optional offset; otherwise it
 * vanishes only after timeDisparait seconds of unbroken contact, and always returns after
 * timeApparait. While visible, the Opacity coroutine keeps moving the sprite's alpha toward random
 * targets, and each Update starts a new one when the last has ended; Disparait stops this and
 * Apparait allows it again. A FastRotate on the same object, if any, is kept from carrying its
 * contact while the platform is gone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class plateformDisparait : MonoBehaviour,IContact
{

/// <summary>
/// False from Disparait until Apparait.
/// </summary>
public bool IsVisible
{
    get{return !disparu;}
}

    /// <summary>
    /// One clip is picked at random both on vanishing and on reappearing.
    /// </summary>
    public AudioClip[] soundDisparait;

	/// <summary>
	/// Seconds of tinting before the platform vanishes, and the span over which findCurrentColor
	/// spreads the tint.
	/// </summary>
	public float timeDisparait=1;
    public float timeApparait=2.5f;
    float timer;
	/// <summary>
	/// Chooses contact-driven vanishing over the timed cycle.
	/// </summary>
	public bool whenPlayerCollide=true;

    bool _onContact;
    bool disparu;
    public float pas=0.05f;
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

    AudioSource  aS;

    // Use this for initialization
    void Start()
    {
        // The sound_disp and parDisp children are looked up without a check, so both are required.
        aS=transform.FindChild("sound_disp").GetComponent<AudioSource>();
        if(transform.FindChild("sprite")!=null)
        {
            sR=transform.FindChild("sprite").GetComponent<SpriteRenderer>();
            baseColor=sR.color;
        }
    	endColor=sR.color;
        // The vanished color is the sprite's color with alpha 0.
        endColor=new Color(sR.color.r,sR.color.g,sR.color.b,0);
     	pS=transform.FindChild("parDisp").GetComponent<ParticleSystem>();
    }
	/// <summary>
	/// True while an Opacity coroutine is running.
	/// </summary>
	private bool OpIsRunning=false;
    /// <summary>
    /// Set while the platform is gone; suppresses and ends the flicker.
    /// </summary>
    bool dontRunOp=false;
    private bool couroutineFinish=true;
    private void Update()
    {
        if(!StaticsVariables.pauseItems)
        {
            if(couroutineFinish)
            {
                CheckDisparition();
            }
        }
        else
        {
            // The flicker is stopped while paused and starts again once unpaused.
            StopAllCoroutines();
            // The coroutine's own reset of OpIsRunning never runs once it is stopped, so it is
            // cleared here to let CheckDisparition start a new one.
            OpIsRunning=false;
        }
    }

    public float offset;
    float timerOffset;
    bool offsetOk;
    void CheckDisparition()
    {
        // Restarts the flicker whenever the last one has ended.
        if( !OpIsRunning && !dontRunOp)
        {
            StartCoroutine(Opacity());
        }

        if(!whenPlayerCollide)
        {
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
                // A zero or negative offset starts the cycle at once, without changing timer.
                offsetOk=true;
            }

            if(offsetOk)
            {
                timer+=Time.deltaTime;
                if(!disparu)
                {
                    // The sprite is tinted from its base color toward the fixed target over
                    // timeDisparait; for alpha the current alpha is passed as the base.
                    if(timer<timeDisparait)
                    {
                    sR.color=new Color(findCurrentColor(1,baseColor.r),findCurrentColor(0.3f,baseColor.g),findCurrentColor(0.2f,baseColor.b),findCurrentColor(0.7f,sR.color.a));
                    }

                    if(timer>timeDisparait)
                    {
                        timer=0;
                        disparu=true;
                        StopTurnPlayer(true);
                        Disparait();
                    }
                }
                else
                {
                    if(timer>timeApparait)
                    {
                        timer=0;
                        disparu=false;
                        StopTurnPlayer(false);
                        Apparait();
                    }
                }
            }
            
        }


        else
        {
            if(_onContact)
            {
                // Only contact advances the count toward vanishing.
                if(!disparu)
                {
                    timer+=Time.deltaTime;
                    if(timer<timeDisparait)
                    {
                    sR.color=new Color(findCurrentColor(1,baseColor.r),findCurrentColor(0.3f,baseColor.g),findCurrentColor(0.2f,baseColor.b),findCurrentColor(0.7f,sR.color.a));
                    }
                    if(timer>timeDisparait)
                    {
                        disparu=true;
                        StopTurnPlayer(true);
                        Disparait();
                        timer=0;
                    }
                }
            }
            else
            {
                // Breaking contact restores the base RGB, keeps the flickered alpha, and restarts
                // the count, so vanishing needs timeDisparait of unbroken contact.
                if(!disparu)
                {
                    sR.color=new Color(baseColor.r,baseColor.g,baseColor.b,sR.color.a);
                    timer=0;
                }
            }

            // Once vanished, the platform returns after timeApparait whether or not contact
            // continues.
            if(disparu)
            {
                timer+=Time.deltaTime;
                if(timer>timeApparait)
                {
                    disparu=false;
                    StopTurnPlayer(false);
                    Apparait();
                    timer=0;
                }
            }
        }
    }

    void Disparait()
    {
        aS.PlayOneShot(soundDisparait[Random.Range(0,soundDisparait.Length)]);


            // A running Opacity sees dontRunOp on its next step and ends.
            dontRunOp=true;
            StopCoroutine(Opacity());

            pS.Clear();
            pS.Stop();
            pS.Emit(15);
            sR.color=endColor;
            // Contact flags in children are cleared before their colliders go off.
            foreach(CollisionsChild cC in GetComponentsInChildren<CollisionsChild>())
            {
                cC.SetContactFalse();
            }
           
            // Colliders on the object and on its children are turned off while it is gone.
            foreach(Collider2D col in GetComponents<Collider2D>())
            {
                col.enabled=false;
            }

            foreach(Collider2D col in GetComponentsInChildren<Collider2D>())
            {
                col.enabled=false;
            }
            timer=0;
    }
    SpriteRenderer sR;
    Color baseColor;
    Color endColor;

    void Apparait()
    {
        
        aS.PlayOneShot(soundDisparait[Random.Range(0,soundDisparait.Length)]);
        pS.Clear();
        pS.Stop();
        pS.Emit(15);
        // Reappearing restores the base color, turns the colliders back on and allows the flicker
        // again.
        sR.color=baseColor;
         foreach(Collider2D col in GetComponents<Collider2D>())
            {
                col.enabled=true;
            }

            foreach(Collider2D col in GetComponentsInChildren<Collider2D>())
            {
                col.enabled=true;
            }
            
            

            timer=0;
            dontRunOp=false;
    }
    
    ParticleSystem pS;


     IEnumerator Opacity()
     {
         OpIsRunning=true;
         // Each flicker moves the alpha toward a random value from 0.1 up to 0.7.
         float op=Random.Range(0.1f,0.7f);
         bool up=false;
        if( sR.color.a<op)
        {
            up=true;
        }
         bool finish=false;
         while(!finish)
         {

             if(dontRunOp)
             {
                 finish=true;
             }
             else
             {
             // Alpha moves 0.01 per physics step, e.g. from 1 down to 0.4 in 60 steps.
             if(up)
             {
                 sR.color=new Color(sR.color.r,sR.color.g,sR.color.b,sR.color.a+0.01f);
             }
             else
             {
                 sR.color=new Color(sR.color.r,sR.color.g,sR.color.b,sR.color.a-0.01f);
             }
             
            if(up)
            {
                if(sR.color.a>=op)
                {
                    finish=true;
                }
            }
            if(!up)
            {
                if(sR.color.a<=op)
                {
                    finish=true;
                }
            }
             }

             
             yield return new WaitForFixedUpdate();
         }
         OpIsRunning=false;
     }

     /// <summary>
     /// Straight-line blend from colBase at timer 0 to colFinal at timer equal to timeDisparait:
     /// persBase works out to (colFinal minus colBase) over timeDisparait and x to colBase, e.g.
     /// base 0.5, target 1, timeDisparait 1 and timer 0.5 give 0.75.
     /// </summary>
     float findCurrentColor(float colFinal, float colBase)
     {
        float persBase=(colFinal-(colFinal+colBase)/2)/(timeDisparait-timeDisparait/2);
        
        float x=colFinal-(persBase*timeDisparait);
        return persBase*timer+x;
     }
    /// <summary>
    /// While vanished, the FastRotate contact flag is cleared every frame, so its turns neither
    /// carry the contacted object nor grant invincibility.
    /// </summary>
    private void LateUpdate()
    {
        if(GetComponent<FastRotate>()==null)
        {
            return;
        }

        if(disparu)
        {
            GetComponent<FastRotate>().onContact=false;
        }
    }
    
    /// <summary>
    /// Tells a FastRotate on the same object whether to stop carrying its contact; does nothing
    /// without one.
    /// </summary>
    void StopTurnPlayer(bool stop)
    {
        if(GetComponent<FastRotate>()==null)
        {
            return;
        }
        GetComponent<FastRotate>().StopTurnPlayer=stop;
    }
}
