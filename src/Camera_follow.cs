/*
 * Keeps the camera on the character held in StaticsVariables.perso at a fixed x/y offset, and
 * leaves the camera's own z as it is. The character's transform is looked up lazily, so the camera
 * stays where it is until that shared reference is set. A coroutine can also walk the offset
 * toward a new value in fixed-update steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Camera_follow : MonoBehaviour
{
	public float speed = 0.5f;
    public float offsetX;
    public float offsetY = 0.5f;
    private Transform perso;
    private bool mustReCalculate = true;

    /// <summary>
    /// Sets the position to the initial position of the perso
    /// </summary>
    void Start()
    {
        if (perso == null)
        {
            if (StaticsVariables.perso != null)
                perso = StaticsVariables.perso.transform;
        }
        if(perso != null)
        {
            transform.position = new Vector3(perso.position.x + offsetX, perso.position.y + offsetY, transform.position.z);
        }
    }

    /// <summary>
    /// Update the position of the camera
    /// </summary>
    void LateUpdate()
    {
        // LateUpdate runs after every Update, so the camera uses the position the character
        // reached this frame. The offset is applied directly, with no easing.
        if (perso == null)
        {
            if (StaticsVariables.perso != null)
                perso = StaticsVariables.perso.transform;
        }
        if (perso != null)
        {
            transform.position = new Vector3(perso.position.x + offsetX, perso.position.y + offsetY, transform.position.z);
        }
    }

    /// <summary>
    /// Moves the offset (camera minus character) toward newPos by direction*speed each fixed
    /// update, with direction clamped to unit length. From (0, 0.5) to (2, 1.5), direction (2, 1)
    /// normalizes to (0.894, 0.447), which gives steps of (0.447, 0.224) at speed 0.5. Both axes
    /// pass their targets on the fifth step, and that last step ends the loop without being written
    /// to the camera.
    /// </summary>
    IEnumerator Move(Vector2 newPos)
    {
        Vector2 offset = transform.position - perso.transform.position;
        Vector2 direction = newPos - offset;
        if (direction.magnitude > 1f)
        {
            direction = direction.normalized;
        }
        bool xUp = newPos.x > offset.x, yUp = newPos.y > offset.y;
        bool finish = false;
        while (!finish)
        {
            offset += direction * speed;

            bool xOk = false, yOk = false;
            if (xUp && offset.x > newPos.x)
                xOk = true;
            if (!xUp && offset.x < newPos.x)
                xOk = true;
            if (yUp && offset.y > newPos.y)
                yOk = true;
            if (!yUp && offset.y < newPos.y)
                yOk = true;

            if (xOk && yOk)
                finish = true;

            if(perso == null)
            {
                finish = true;
            }

            if(!finish && perso != null)
            {
                transform.position = new Vector3(perso.transform.position.x + offset.x, perso.transform.position.y + offset.y, transform.position.z);
            }

            yield return new WaitForFixedUpdate();
        }
        mustReCalculate = true;
    }
}
