// Stand-in for UnityEngine.UI (Text, Image, RawImage, Button), RectTransformUtility and
// UnityEngine.EventSystems.EventSystem: nothing is drawn, the values the scripts set are kept.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = new Color(1f, 1f, 1f);
	}

	public sealed class Text : Graphic
	{
		public string text = string.Empty;
	}

	public sealed class Image : Graphic
	{
		public Sprite sprite;
	}

	public sealed class RawImage : Graphic
	{
		public Texture texture;
	}

	public sealed class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine
{
	public static class RectTransformUtility
	{
		/// <summary>
		/// The rectangle hangs from the screen's top-left corner, as VirtualGamepad lays its pads out.
		/// </summary>
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 min = new Vector2(rect.anchoredPosition.x, Screen.height + rect.anchoredPosition.y - rect.sizeDelta.y);
			return screenPoint.x >= min.x && screenPoint.x <= min.x + rect.sizeDelta.x && screenPoint.y >= min.y && screenPoint.y <= min.y + rect.sizeDelta.y;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public sealed class EventSystem : Behaviour
	{
		public GameObject currentSelectedGameObject
		{
			get { return null; }
		}

		/// <summary>
		/// The enabled EventSystem of the scene.
		/// </summary>
		public static EventSystem current
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					EventSystem system = go.GetComponent<EventSystem>();
					if (system != null && system.enabled && go.activeInHierarchy)
						return system;
				}
				return null;
			}
		}

		/// <summary>
		/// Nothing is drawn, so no pointer is ever over a UI element.
		/// </summary>
		public bool IsPointerOverGameObject(int pointerId)
		{
			return false;
		}
	}
}
