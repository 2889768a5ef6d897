/*
 * Implements IContact so that a player contact on this object blocks movement game-wide: setting
 * onContact to true clears StaticsVariables.canMove, setting it to false sets it again, and
 * collision stores the touching transform.
 */
using UnityEngine;

public class BloqueDeplacement : MonoBehaviour ,IContact {

    private bool _onContact;
    private Transform _collision;

    public bool onContact {
        get {
            return _onContact;
        }
        set {
            _onContact = value;
            if(_onContact) 
            {
                StaticsVariables.canMove = false;
            }
            else
            {
                StaticsVariables.canMove = true;
            }
        }
    }

    public Transform collision
    {
        get
        {
            return _collision;
        }
        set
        {
            _collision = value;
        }
    }
}
