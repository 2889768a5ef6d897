/*
 * Moves a kinematic 2D body along the points list at speed units per second, either looping
 * forward, looping backward or going back and forth, and can pause at each point or halt at the
 * end of the path. FixedUpdate settles the start offset and the contact mode, then calls Run. Run
 * takes per-axis direction for a new target through VerifyNewPoint, tests the next step with
 * Verify, and then either moves the transform and pushes the contacted player by the same step, or
 * picks the next target with ChangeCurrentPoint. Points are world positions when the object has no
 * parent and local positions when it has one.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour, IContact
{
	
        /// <summary>
        /// Counts the wait while stopped at a point; a non-positive offset also adds to it once.
        /// </summary>
        float timer;
        /// <summary>
        /// Time counted toward a positive offset before movement starts.
        /// </summary>
        float timerOffset;
        
        public Vector2[] points;
        public float speed=2;
        /// <summary>
        /// Seconds spent waiting at each point when stopAtPoint is set.
        /// </summary>
        public float timeStopAtPoint=.5f;
        public bool pingPong;
        /// <summary>
        /// Without pingPong, runs the loop through the points in falling index order.
        /// </summary>
        public bool inverse;
        /// <summary>
        /// Makes the platform wait timeStopAtPoint seconds after reaching each point.
        /// </summary>
        public bool stopAtPoint;
        /// <summary>
        /// A positive value delays the first movement by that many seconds.
        /// </summary>
        public float offset;

        /// <summary>
        /// Moves only on physics steps with contact.
        /// </summary>
        public bool moveWhenCol;
        /// <summary>
        /// Stands still until the first contact, then keeps moving; its offset also counts only
        /// during contact.
        /// </summary>
        public bool beginMoveWhenCollide;

        /// <summary>
        /// Halts the platform for good once ChangeCurrentPoint reports the end of the path.
        /// </summary>
        public bool stopAtEndOfPath;

        /// <summary>
        /// Index of the current target; starting at 1 means points needs at least two entries.
        /// </summary>
        int nextPoint=1;
        /// <summary>
        /// False when xUp and yUp must be recomputed for a new target.
        /// </summary>
        bool verificationNewPoint=false;
        /// <summary>
        /// Whether the target lay at greater x or y than the platform when it was chosen; Verify
        /// uses them to detect arrival.
        /// </summary>
        bool xUp;
        bool yUp;
        /// <summary>
        /// Current direction in ping-pong mode, true meaning rising indices.
        /// </summary>
        bool ping=true;
        bool m_onContact;
        /// <summary>
        /// False while waiting at a point.
        /// </summary>
        bool canMove=true;
        bool offsetOK;

        /// <summary>
        /// Latches the first contact for beginMoveWhenCollide.
        /// </summary>
        bool firstContact;

        /// <summary>
        /// Set when the target index wraps or turns at an end of the list.
        /// </summary>
        bool endOfPath;

        bool playerMove=true;

    /// <summary>
    /// True when the object has no parent, so points are read as world positions.
    /// </summary>
    bool _global=true;

    Vector3 velocity = Vector3.zero;

    Vector3 lastPos=Vector3.zero;

    Vector2 pointCol=Vector2.zero;
    Vector2 lastPosPlayer=Vector2.zero;

    //Triggers
    Transform _collision;
    public Transform collision
    {
        get{return _collision;}
       set{ _collision=value;}
    }

    public bool onContact
    {
        get{return m_onContact;}
        set{m_onContact=value;}
    }

    Rigidbody2D rB;

    ParticleSystem pS;

    // Use this for initialization
    void Start () 
    {
        if(transform.FindChild("sound_mouvante")!=null)
        {
            aS=transform.FindChild("sound_mouvante").GetComponent<AudioSource>();
        }

        // A missing Rigidbody2D is added so the settings below always apply to one.
        if(gameObject.GetComponent<Rigidbody2D>()==null)
        {
            rB=gameObject.AddComponent<Rigidbody2D>();
        }
        else
        {
            rB=gameObject.GetComponent<Rigidbody2D>();
        }

        // Kinematic with no gravity, so physics does not push it; interpolation smooths the
        // rendered motion between physics steps.
        rB.isKinematic=true;
        rB.gravityScale=0;
        rB.interpolation=RigidbodyInterpolation2D.Interpolate;
        rB.collisionDetectionMode=CollisionDetectionMode2D.Discrete;

        if(transform.parent!=null)
        {
            _global=false;
        }

            // The platform starts on points[0] in the space the points use.
            if(_global)
            {
            transform.position=points[0];
            }
            else
            {
                transform.localPosition=points[0];
        }
        // z is forced to 0 here and again after every Run.
        transform.position=new Vector3(transform.position.x,transform.position.y,0);

        lastPos=transform.position;

        // An inverse loop sets out toward the last point.
        if(inverse && !pingPong)
        {
            nextPoint=points.Length-1;
        }

        // Unlike the sound child, the parMouv child is required: its lookup is used without a
        // check.
        pS=transform.FindChild("parMouv").GetComponent<ParticleSystem>();
    }
    
    void FixedUpdate () 
    {
            if(!StaticsVariables.pauseItems)
            {
                        // The offset is settled once, before any movement.
                        if(!offsetOK)
                        {
                            if(offset>0)
                            {
                                // With beginMoveWhenCollide the delay counts only during contact.
                                if(beginMoveWhenCollide)
                                {
                                    if(onContact)
                                    {
                                        timerOffset+=Time.deltaTime;
                                    }
                                    
                                }
                                else
                                {
                                    timerOffset+=Time.deltaTime;
                                }
                                
                                if(timerOffset>offset)
                                {
                                    offsetOK=true;
                                }
                            }
                            else
                            {
                                // A zero or negative offset lets movement start at once and adds
                                // its size to timer, so the first wait at a point is shorter by
                                // that much.
                                timer+=Mathf.Abs(offset);
                                offsetOK=true;
                            }
                        }

                        if(offsetOK)
                        {
                            // Since Run is skipped without contact, a wait at a point also stands
                            // still between contacts.
                            if(moveWhenCol)
                            {
                                if(onContact)
                                {
                                    Run();
                                }
                                else
                                {
                                    if(aS!=null && aS.isPlaying)
                                    {
                                        aS.Stop();
                                    }
                                }
                            }
                            else if(beginMoveWhenCollide)
                            {
                                if(onContact)
                                {
                                    // One contact is enough; the platform keeps moving after it
                                    // ends.
                                    firstContact=true;
                                }

                                if(firstContact)
                                {
                                    Run();
                                }
                            }
                            else
                            {
                                Run();
                            }
                        }
            }
	}
        void Run()
        {

            /**verif when change point*/
            if(!verificationNewPoint)
            {
                // Direction signs are taken once per target, right after ChangeCurrentPoint has
                // cleared the flag.
                VerifyNewPoint();
            }

            // The platform halts on the point whose arrival set endOfPath, e.g. the last point of
            // a forward loop.
            if(stopAtEndOfPath && endOfPath)
            {
                if(aS!=null && aS.isPlaying)
                {
                    aS.Stop();
                }
                return;
            }

            if(canMove)
            {
                Vector2 dirBase=Vector2.zero;

                // The direction is recomputed each step from the current position, keeping the
                // path straight toward the target.
                if(_global)
                {
                    dirBase=points[nextPoint]-new Vector2(transform.position.x,transform.position.y);
                }
                else
                {
                    dirBase=points[nextPoint]-new Vector2(transform.localPosition.x, transform.localPosition.y);
                }
                
                float mag=dirBase.magnitude;
                // Unit direction, so each step is speed times fixedDeltaTime long, e.g. speed 2 at
                // 0.02 s gives 0.04 units.
                Vector2 dirNormalized=dirBase/mag;
                
                // The candidate position is taken in the same space as the points.
                Vector2 newPos=(_global ? rB.position : new Vector2(transform.localPosition.x, transform.localPosition.y))+dirNormalized*speed*Time.fixedDeltaTime;

                // Verify tests the candidate position and also snaps any axis that has already
                // arrived.
                if(!Verify(newPos))
                {
                    Vector2 velocityPhysics=dirNormalized*speed*Time.fixedDeltaTime;

                    Vector3 velocity3=velocityPhysics;
                    transform.position+=velocity3;

                    pS.Emit(5);

                    if(aS!=null && !aS.isPlaying)
                    {
                        aS.Play();
                    }

                    // A rider receives the same step through AddExternalForce, so collision must
                    // then hold a Control_player.
                    if(onContact)
                    {
                        collision.GetComponent<Control_player>().AddExternalForce(velocityPhysics);
                    }
                }
                else
                {
                    // On arrival the step is not applied; Verify has already placed the platform
                    // on the point.
                    ChangeCurrentPoint();
                    verificationNewPoint=false;
                    if(stopAtPoint)
                    {
                        canMove=false;
                    }
                }

            }
            else
            {
                if(aS!=null && aS.isPlaying)
                {
                    aS.Stop();
                }
                // While waiting, the body's velocity is held at zero and timer counts past
                // timeStopAtPoint before movement resumes and the count restarts from 0.
                rB.velocity=Vector2.zero;
                timer+=Time.deltaTime;
                if(timer>timeStopAtPoint)
                {
                    canMove=true;
                    timer=0;
                }
            }

            transform.position=new Vector3(transform.position.x,transform.position.y,0);
        }

        void VerifyNewPoint()
        {
            // An axis where the position equals the target counts as not up, and Verify then
            // treats it as reached at once; e.g. on a vertical path xUp is false and x is snapped
            // onto the target each step.
            xUp=false;
            yUp=false;
            if(_global)
            {
                if(transform.position.x<points[nextPoint].x)
                {
                    xUp=true;
                }
                else
                {
                    xUp=false;
                }

                if(transform.position.y<points[nextPoint].y)
                {
                    yUp=true;
                }
                else
                {
                    yUp=false;
                }
            }
            else
            {
                if(transform.localPosition.x<points[nextPoint].x)
                {
                    xUp=true;
                }
                else
                {
                    xUp=false;
                }

                if(transform.localPosition.y<points[nextPoint].y)
                {
                    yUp=true;
                }
                else
                {
                    yUp=false;
                }
            }
            

            verificationNewPoint=true;
        }

        /// <summary>
        /// Returns true once the candidate position reaches or passes the target on both axes, and
        /// snaps the platform to the target on any axis already reached, e.g. moving right toward
        /// x 5 from 4.9 with a 0.2 step gives x 5; with a parent, both are local.
        /// </summary>
        bool Verify(Vector2 trans)
        {
            bool X=false;
            bool Y=false;

            if(xUp)
            {
                if(trans.x >= points[nextPoint].x)
                {
                    X=true;
                }
            }
            if(!xUp)
            {
                if(trans.x <= points[nextPoint].x)
                {
                    X=true;
                }
            }
            if(yUp)
            {
                if(trans.y >= points[nextPoint].y)
                {
                    Y=true;
                }
            }
            if(!yUp)
            {
                if(trans.y <= points[nextPoint].y)
                {
                    Y=true;
                }
            }

            if(X)
            {
                if(_global)
                {
                    rB.position=new Vector2(points[nextPoint].x,rB.position.y);
                }
                else
                {
                    transform.localPosition=new Vector2(points[nextPoint].x,transform.localPosition.y);
                }
            }

            if(Y)
            {
                if(_global)
                {
                    rB.position=new Vector2(rB.position.x,points[nextPoint].y);
                }
                else
                {
                    transform.localPosition=new Vector2(transform.localPosition.x,points[nextPoint].y);
                }
            }

            // Arrival needs both axes; one axis alone only pins that coordinate to the target.
            if(X && Y)
            {
                return true;
            }
            return false;
        }

            bool VerifyPosition()
        {
            // Same arrival test as Verify, applied to the current position and without snapping.
            bool X=false;
            bool Y=false;
            if(_global)
            {
            if(xUp)
            {
                if(transform.position.x>=points[nextPoint].x)
                {
                    X=true;
                }
            }
            if(!xUp)
            {
                if(transform.position.x<=points[nextPoint].x)
                {
                    X=true;
                }
            }

            if(yUp)
            {
                if(transform.position.y>=points[nextPoint].y)
                {
                    Y=true;
                }
            }
            if(!yUp)
            {
                if(transform.position.y<=points[nextPoint].y)
                {
                    Y=true;
                }
            }
            }
            else
            {
                if(xUp)
                {
                    if(transform.localPosition.x>=points[nextPoint].x)
                    {
                        X=true;
                    }
                }
                if(!xUp)
                {
                    if(transform.localPosition.x<=points[nextPoint].x)
                    {
                        X=true;
                    }
                }

                if(yUp)
                {
                    if(transform.localPosition.y>=points[nextPoint].y)
                    {
                        Y=true;
                    }
                }
                if(!yUp)
                {
                    if(transform.localPosition.y<=points[nextPoint].y)
                    {
                        Y=true;
                    }
                }

            }

            if(X && Y)
            {
                return true;
            }
            return false;
        }
        void ChangeCurrentPoint()
        {
            // At an end the direction flips before the index moves, e.g. with three points,
            // reaching index 2 makes 1 the next target, and reaching 0 makes 1 the target again.
            if(pingPong)
            {
                if(ping)
                {
                    if(nextPoint+1>=points.Length)
                    { 
                        ping=false;
                        endOfPath=true;
                    }
                }
                else
                {
                    if(nextPoint-1<0)
                    {
                        ping=true;
                         endOfPath=true;
                    }
                }

                if(ping)
                {
                    nextPoint++;
                }
                else
                {
                    nextPoint--;
                }
            }
            else
            {
                // A loop wraps from the last index to 0, or from 0 to the last when inverse.
                if(!inverse)
                {
                    if(nextPoint+1>=points.Length)
                    {
                        nextPoint=0;
                         endOfPath=true;
                    }
                    else
                    {
                        nextPoint++;
                    }
                }
                else
                {
                    if(nextPoint-1<0)
                    {
                        nextPoint=points.Length-1;
                        endOfPath=true;
                    }
                    else
                    {
                        nextPoint--;
                    }
                }
            }
        }

        AudioSource aS;

    public Vector2 GetVelocity()
    {
        return velocity;
    }

}
