// Stand-in for the Unity engine: Transform, with local and world pose and its children.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;
		Transform _parent;
		readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		/// <summary>
		/// Read-only here, while in Unity setting eulerAngles rotates the transform.
		/// </summary>
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(up, value) * rotation; } }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				bool was = gameObject.activeInHierarchy;
				SetParentLocal(value);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				_localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
				Host.OnActivityChanged(gameObject, was);
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (_parent != null) _parent._children.Remove(this);
			_parent = value;
			if (value != null) value._children.Add(this);
		}

		public int childCount { get { return _children.Count; } }
		/// <summary>
		/// Only a direct child with exactly this name is found, while Unity also takes a path, such
		/// as a child's name, a slash and a grandchild's name.
		/// </summary>
		public Transform FindChild(string name) { return _children.FirstOrDefault(c => c.name == name); }
		public IEnumerator GetEnumerator() { return _children.ToList().GetEnumerator(); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
			return _parent == null ? q : _parent.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(_localRotation) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - _localPosition);
			return new Vector3(q.x / _localScale.x, q.y / _localScale.y, q.z / _localScale.z);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		// About an axis given in local space, as Unity's Rotate does by default.
		public void Rotate(Vector3 axis, float degrees) { _localRotation = _localRotation * Quaternion.AngleAxis(degrees, axis); }

		public void RotateAround(Vector3 point, Vector3 axis, float degrees)
		{
			Quaternion q = Quaternion.AngleAxis(degrees, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		// The old form: about an axis through its own position, in radians.
		public void RotateAround(Vector3 axis, float radians) { rotation = Quaternion.AngleAxis(radians * Mathf.Rad2Deg, axis) * rotation; }

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
	}
}
