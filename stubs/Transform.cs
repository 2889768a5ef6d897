// Stand-in for UnityEngine.Transform and RectTransform: a hierarchy of local position, rotation and
// scale, with world values worked out through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = new Vector3(1f, 1f, 1f);
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		/// <summary>
		/// Unity derives lossyScale from the full world matrix, so rotated parents skew it; this
		/// stub only multiplies the per-axis scales up the chain.
		/// </summary>
		public Vector3 lossyScale
		{
			get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
		}

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get { return parentT == null ? this : parentT.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Unlike Unity's Find, a name holding '/' is not followed as a path: only direct children
		/// whose name matches exactly are checked.
		/// </summary>
		public Transform FindChild(string name)
		{
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}

		public void SetParent(Transform newParent)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (parentT != null)
				parentT.children.Remove(this);
			parentT = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
				Vector3 parentScale = newParent.lossyScale;
				localScl = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
			}
			else
			{
				localScl = scale;
			}
			position = pos;
			rotation = rot;
			Engine.SyncTree(gameObject);
		}

		internal Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		internal Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 scale = lossyScale;
			return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}

		public void Rotate(Vector3 eulers)
		{
			localRot = localRot * Quaternion.Euler(eulers);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		/// <summary>
		/// AddComponent of RectTransform swaps the object's Transform for a RectTransform in place.
		/// </summary>
		internal static RectTransform MakeRect(GameObject go)
		{
			if (go.transform is RectTransform existing)
				return existing;
			Transform old = go.transform;
			RectTransform rect = new RectTransform { go = go };
			rect.localPos = old.localPos;
			rect.localRot = old.localRot;
			rect.localScl = old.localScl;
			rect.parentT = old.parentT;
			rect.children.AddRange(old.children);
			foreach (Transform child in rect.children)
				child.parentT = rect;
			if (old.parentT != null)
				old.parentT.children[old.parentT.children.IndexOf(old)] = rect;
			go.components[0] = rect;
			return rect;
		}
	}

	/// <summary>
	/// anchoredPosition is the local position's x and y; RectTransformUtility gives its screen rectangle.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		/// <summary>
		/// Unity measures anchoredPosition from the anchors and pivot; this stub has no anchors and
		/// reads and writes the local x and y directly.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPos.x, localPos.y); }
			set { localPos = new Vector3(value.x, value.y, localPos.z); }
		}
	}
}
