/*
 * When any 2D collider enters this trigger, the parent's PortesDim, if the parent has one, is
 * asked to Teleport.
 */
using UnityEngine;

public class Col_PorteDimentionelle : MonoBehaviour {

    /// <summary>
    /// Check collision
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (transform.parent.GetComponent<PortesDim>() != null)
        {
            transform.parent.GetComponent<PortesDim>().Teleport();
        }
    }
}
