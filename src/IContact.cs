using UnityEngine;

/// <summary>
/// A platform part that reacts to the player standing on it; CollisionsChild sets both members when
/// the player enters or leaves one of its child triggers.
/// </summary>
public interface IContact
{
	bool onContact { get; set; }
	Transform collision { get; set; }
}
