/*
 * Moves its object each physics step toward the player held in StaticsVariables.perso, unless
 * items are paused. Without circle detection it chases whenever the player object is active. With
 * circle detection it chases only while a Player-layer collider overlaps a circle of the given
 * radius around the spawn point; otherwise it walks back to that spawn point. Move scales the
 * direction from Helper.FindDirection by speed once per step, with no deltaTime.
 */
using UnityEngine;

public class EnnemiFollowPlayer : MonoBehaviour {

    public float speed = 0.5f;
    public bool circleDetection;
    public float radius = 10f;

    private int mask;
    private Vector2 posOrigin;

	// Use this for initialization
	void Start () {
        posOrigin = transform.position;
        // Bit mask selecting only the Player layer; for example, layer 8 gives 1 << 8 = 256, and
        // the cast below ignores every other layer.
        mask = 1 << LayerMask.NameToLayer("Player");
	}

    void FixedUpdate()
    {
        if(StaticsVariables.pauseItems == false && StaticsVariables.perso != null)
        {
            if (!circleDetection)
            {
                if (StaticsVariables.perso.activeSelf)
                {
                    Move(Helper.FindDirection(transform.position, StaticsVariables.perso.transform.position),true , true);
                }
            }
            else
            {
                // The circle is centred on posOrigin, not on the current position, so the
                // detection area stays fixed around the spawn point however far the enemy has
                // chased. A zero distance turns the cast into an overlap test.
                RaycastHit2D[] hit = Physics2D.CircleCastAll(posOrigin, radius, Vector2.zero, 0, mask);
                bool playerDetected = false;
                for (int i = 0; i < hit.Length; i++)
                {
                    if (hit[i].collider != null)
                    {
                        playerDetected = true;
                        break;
                    }
                }

                // An inactive player object counts as absent, so the enemy heads home instead of
                // chasing.
                if (!StaticsVariables.perso.activeSelf)
                    playerDetected = false;

                if (playerDetected)
                {
                    Move(Helper.FindDirection(transform.position, StaticsVariables.perso.transform.position), true, true);
                }
                else
                {
                    bool move_x = true;
                    bool move_y = true;
                    if (transform.position.x < posOrigin.x + 0.2f)
                    {
                        if (transform.position.x > posOrigin.x - 0.2f)
                        {
                            move_x = false;
                        }
                    }
                    if (transform.position.y < posOrigin.y + 0.2f)
                    {
                        if (transform.position.y > posOrigin.y - 0.2f)
                        {
                            move_y = false;
                        }
                    }
                    // Each axis moves only while it is outside its band, so the enemy settles with
                    // up to 0.2 of error; a step that would pass the spawn point lands on it.
                    if (move_x || move_y)
                    {
                        if ((posOrigin - (Vector2)transform.position).magnitude <= speed)
                        {
                            transform.position = new Vector3(posOrigin.x, posOrigin.y, transform.position.z);
                        }
                        else
                        {
                            Move(Helper.FindDirection(transform.position, posOrigin), move_x, move_y);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each enabled axis moves by direction times speed and a disabled axis stays put. This lets
    /// the return trip freeze one axis inside its band while the other keeps moving.
    /// </summary>
    void Move(Vector2 direction, bool x = true, bool y = true)
    {
        Vector3 step = Vector3.zero;

        if (x)
        {
            step.x = direction.x * speed;
        }
        if (y)
        {
            step.y = direction.y * speed;
        }
        transform.position += step;
    }
}
