/*
 * Moves its object along a list of 2D points during FixedUpdate, in world coordinates when it has
 * no parent and in local coordinates otherwise. VerifyNewPoint records on which side of the target
 * each axis starts. Each step then moves a fixed speed toward the target, and VerifyPosition
 * reports arrival once both axes have reached or passed it. On arrival the object snaps to the
 * point, ChangeCurrentPoint picks the next index as a loop or a ping-pong, and an optional pause
 * follows. Stop and Play switch movement off and on from outside.
 */
using UnityEngine;

public class FollowPath : MonoBehaviour {
    public Vector2[] points;
    public float speed = 2f;
    public bool pingPong = false;
    public bool inverse;
    public bool stopAtPoint;
    public float timeStopAtPoint = 0.5f;

    /// <summary>
    /// Index of the point being approached; it starts at 1 because Start places the object on
    /// points[0], which means the path needs at least two points.
    /// </summary>
    private int nextPoint = 1;
    private bool ping = true;
    private bool canMove = true;
    private float timer;
    /// <summary>
    /// False until xUp and yUp have been set for the current target; it is cleared on each arrival
    /// so the flags are recomputed for the next point.
    /// </summary>
    private bool verificationNewPoint;
    private bool xUp;
    private bool yUp;
    private bool _global = true;
    private bool isMoving = true;

    public bool IsMoving
    {
        get
        {
            return isMoving;
        }
    }

    public void Stop()
    {
        this.isMoving = false;
    }

    public void Play()
    {
        this.isMoving = true;
    }

	// Use this for initialization
	void Start () {
        if(transform.parent != null)
        {
            _global = false;
        }
        if(_global)
        {
            transform.position = points[0];
        }
        else
        {
            transform.localPosition = points[0];
        }
        // An inverse loop sets out toward the last point.
        if (inverse && !pingPong)
        {
            nextPoint = points.Length - 1;
        }
	}

    void FixedUpdate()
    {
        if (StaticsVariables.pauseItems == false && isMoving)
        {
            if (!verificationNewPoint)
                VerifyNewPoint();
            if (canMove)
            {
                Vector2 direction = Vector2.zero;
                if (_global)
                {
                    direction = points[nextPoint] - new Vector2(transform.position.x, transform.position.y);
                }
                else
                {
                    direction = points[nextPoint] - new Vector2(transform.localPosition.x, transform.localPosition.y);
                }
                float distance = direction.magnitude;

                // The step is not clamped to the remaining distance, so it can overshoot. For
                // example, speed 2 with 0.5 left lands 1.5 past the target; the passed-it test in
                // VerifyPosition then snaps the object back onto the point.
                Vector2 normalized = direction / distance;
                if(_global)
                {
                    transform.position = new Vector2(transform.position.x + normalized.x * speed, transform.position.y + normalized.y * speed);
                }
                else
                {
                    transform.localPosition = new Vector2(transform.localPosition.x + normalized.x * speed, transform.localPosition.y + normalized.y * speed);
                }
            }
            else
            {
                // Inside FixedUpdate, Time.deltaTime gives the fixed step, so the pause lasts just
                // over timeStopAtPoint seconds of physics time.
                timer += Time.deltaTime;
                if(timer > timeStopAtPoint)
                {
                    canMove = true;
                    timer = 0;
                }
            }

            // This check also runs while paused at a point. By then the flags refer to the new
            // target, so it fires again only once that target is reached or passed.
            if (VerifyPosition())
            {
                if(_global)
                    transform.position = points[nextPoint];
                else
                {
                    transform.localPosition = points[nextPoint];
                }
                ChangeCurrentPoint();
                verificationNewPoint = false;
                if(stopAtPoint)
                {
                    canMove = false;
                }
            }
            // Forces world z to 5 on every step, after any local move.
            transform.position = new Vector3(transform.position.x, transform.position.y, 5f);
        }
    }

    void VerifyNewPoint()
    {
        // Equal coordinates leave a flag false, so that axis counts as reached through the <=
        // test, which already holds.
        xUp = false;
        yUp = false;
        if(_global)
        {
            if (transform.position.x < points[nextPoint].x)
            {
                xUp = true;
            }
            if (transform.position.y < points[nextPoint].y)
            {
                yUp = true;
            }
        }
        else
        {
            if (transform.localPosition.x < points[nextPoint].x)
            {
                xUp = true;
            }
            if (transform.localPosition.y < points[nextPoint].y)
            {
                yUp = true;
            }
        }
        verificationNewPoint = true;
    }

    /// <summary>
    /// An axis counts as reached when it is at or beyond the target in the direction recorded by
    /// VerifyNewPoint, and both axes must be reached. For example, starting at x 0 with target x 3
    /// sets xUp to true, and x is reached once the position's x is 3 or more.
    /// </summary>
    bool VerifyPosition()
    {
        bool x = false;
        bool y = false;
        if(_global)
        {
            if (xUp)
            {
                if (transform.position.x >= points[nextPoint].x)
                {
                    x = true;
                }
            }
            if (!xUp)
            {
                if (transform.position.x <= points[nextPoint].x)
                {
                    x = true;
                }
            }
            if (yUp)
            {
                if (transform.position.y >= points[nextPoint].y)
                {
                    y = true;
                }
            }
            if (!yUp)
            {
                if (transform.position.y <= points[nextPoint].y)
                {
                    y = true;
                }
            }
        }
        else
        {
            if (xUp)
            {
                if (transform.localPosition.x >= points[nextPoint].x)
                {
                    x = true;
                }
            }
            if (!xUp)
            {
                if (transform.localPosition.x <= points[nextPoint].x)
                {
                    x = true;
                }
            }
            if (yUp)
            {
                if (transform.localPosition.y >= points[nextPoint].y)
                {
                    y = true;
                }
            }
            if (!yUp)
            {
                if (transform.localPosition.y <= points[nextPoint].y)
                {
                    y = true;
                }
            }
        }
        if(x && y)
        {
            return true;
        }
        return false;
    }
    void ChangeCurrentPoint()
    {
        // Ping-pong flips direction at either end before stepping, and inverse is ignored here.
        // With 3 points, arriving at index 2 flips ping to false and the next target is 1;
        // arriving at 0 flips it back and the next target is 1 again.
        if(pingPong)
        {
            if (ping)
            {
                if (nextPoint + 1 >= points.Length)
                {
                    ping = false;
                }
            }
            else if (nextPoint - 1 < 0)
            {
                ping = true;
            }
            if (ping)
            {
                ++nextPoint;
            }
            else
            {
                --nextPoint;
            }
        }
        else
        {

            // Loops wrap around: forward goes from the last index back to 0, and inverse goes from
            // 0 to the last index.
            if (!inverse)
            {
                if (nextPoint + 1 >= points.Length)
                {
                    nextPoint = 0;
                }
                else
                {
                    ++nextPoint;
                }
            }
            else
            {
                if (nextPoint - 1 < 0)
                {
                    nextPoint = points.Length - 1;
                }
                else
                {
                    --nextPoint;
                }
            }
        }
    }
}
