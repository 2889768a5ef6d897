// Stand-in for Unity's rendering components and assets (Camera, SpriteRenderer, LineRenderer,
// MeshRenderer, Material, Texture, Texture2D, Sprite, ParticleSystem, Animator): nothing is drawn, the
// values the scripts set are kept.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public Color backgroundColor;
		public float orthographicSize = 5f;

		/// <summary>
		/// The camera of the active object tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Assumes an orthographic projection and ignores the camera's rotation. Unity uses the
			// camera's real projection and orientation.
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - Screen.width / 2f) * unit, centre.y + (position.y - Screen.height / 2f) * unit, centre.z + position.z);
		}
	}

	public class Renderer : Component
	{
		Material ownMaterial;

		public bool enabled = true;

		public Material material
		{
			get
			{
				if (ownMaterial == null)
					ownMaterial = new Material();
				return ownMaterial;
			}
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Color color = new Color(1f, 1f, 1f);
		public bool flipX;
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class LineRenderer : Renderer
	{
		readonly Vector3[] positions = new Vector3[2];

		public Color startColor { get; private set; }
		public Color endColor { get; private set; }

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			return textures.TryGetValue(propertyName, out Texture texture) ? texture : null;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			return offsets.TryGetValue(propertyName, out Vector2 offset) ? offset : Vector2.zero;
		}
	}

	public class Texture : Object
	{
	}

	public sealed class Texture2D : Texture
	{
	}

	public sealed class Sprite : Object
	{
	}

	/// <summary>
	/// Counts the particles that Emit emits, until Clear.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		public Color startColor = new Color(1f, 1f, 1f);

		public int particleCount { get; private set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// Only sets the flag; no particles are emitted and particleCount does not change,
			// unlike Unity, where a playing system emits over time.
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Clear()
		{
			particleCount = 0;
		}

		public void Emit(int count)
		{
			particleCount += count;
		}
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return bools.TryGetValue(name, out bool value) && value;
		}
	}
}
