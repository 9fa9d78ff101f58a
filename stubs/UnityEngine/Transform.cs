// Stand-in for UnityEngine.Transform and RectTransform. Plain model: position = parent.position + localPosition
// (parents' rotation and scale are not applied to positions).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		[NonSerialized] internal Vector3 m_localPosition;
		[NonSerialized] internal Quaternion m_localRotation = Quaternion.identity;
		[NonSerialized] internal Vector3 m_localScale = Vector3.one;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Vector3 position
		{
			get { return (object)m_parent == null ? m_localPosition : m_parent.position + m_localPosition; }
			set { m_localPosition = (object)m_parent == null ? value : value - m_parent.position; }
		}
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Quaternion rotation
		{
			get { return (object)m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = (object)m_parent == null ? value : Inverse(m_parent.rotation) * value; }
		}
		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Transform parent { get { return m_parent; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p) { SetParent(p, true); }
		internal void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if ((object)m_parent != null) m_parent.children.Remove(this);
			m_parent = p;
			if ((object)p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
			Host.Refresh(m_gameObject);
		}

		// The direct child of that name.
		public Transform Find(string n)
		{
			// Only direct children are matched by exact name, so a path such as "a/b" finds
			// nothing here. Unity's Find follows slash-separated paths down the hierarchy.
			foreach (Transform c in children)
				if (c.m_gameObject.m_name == n) return c;
			return null;
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude < 1e-6f) return;
			float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			float pitch = -(float)Math.Asin(d.y / d.magnitude) * Mathf.Rad2Deg;
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}

		// Replaces this plain Transform with a RectTransform on the same object, as adding UI does.
		internal void ToRect()
		{
			if (this is RectTransform) return;
			RectTransform r = new RectTransform();
			r.m_gameObject = m_gameObject;
			r.m_parent = m_parent;
			r.children = children;
			r.m_localPosition = m_localPosition; r.m_localRotation = m_localRotation; r.m_localScale = m_localScale;
			r.m_awoken = m_awoken;
			foreach (Transform c in children) c.m_parent = r;
			if ((object)m_parent != null) m_parent.children[m_parent.children.IndexOf(this)] = r;
			m_gameObject.components[m_gameObject.components.IndexOf(this)] = r;
			Host.components[Host.components.IndexOf(this)] = r;
			m_gameObject.m_transform = r;
			m_destroyed = true;
		}
	}

	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		public Vector2 anchoredPosition
		{
			// Anchors and pivot play no part here: anchoredPosition is simply localPosition's x
			// and y. In Unity it is the pivot's offset from the anchor reference point.
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		/// <summary>
		/// Nothing is stored here, unlike Unity, which changes sizeDelta so that the rect takes
		/// that size along the axis.
		/// </summary>
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
		}
	}
}
