/*
 * Moves this UI element back to the local position pos, by default (0, 1500), each time it is
 * enabled.
 */
using UnityEngine;

public class ChangeTransformOnEnable : MonoBehaviour {

	public Vector2 pos = new Vector2(0f, 1500f);
	private RectTransform t;

	private void Awake()
	{
		t = GetComponent<RectTransform>();

	}
	private void OnEnable()
	{
		t.localPosition = pos;
	}

}
