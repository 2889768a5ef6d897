/*
 * Relays trigger events from this child collider to every IContact on the parent and its
 * ancestors. A collider tagged Player entering sets each one's onContact to true and collision to
 * that transform; leaving clears both, and SetContactFalse clears them on demand.
 */
using UnityEngine;

public class CollisionsChild : MonoBehaviour {

    public IContact[] contact;

    private bool contactExist;
    

	// Use this for initialization
	void Start () {
        // GetComponentsInParent is called on the parent, so it searches the parent and upward and
        // leaves out components on this child object itself.
        contact = transform.parent.GetComponentsInParent<IContact>();
        if (contact.Length > 0)
        {
            contactExist = true;
        }    
	}

    /// <summary>
    /// check collision
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (contactExist && col.tag == "Player")
        {
            
            for (int i = 0; i < contact.Length; i++)
            {
                contact[i].onContact = true;
                contact[i].collision = col.transform;
                
            }
        }
    }

    /// <summary>
    /// check exit of colision
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerExit2D(Collider2D col)
    {
        if (contactExist && col.tag == "Player")
        {
            for (int i = 0; i < contact.Length; i++)
            {
                contact[i].onContact = false;
                contact[i].collision = null;
                
            }
        }
    }

    public void SetContactFalse()
    {
        for (int i = 0; i < contact.Length; i++)
        {
            contact[i].onContact = false;
            contact[i].collision = null;
        }
    }
}
