// Stand-in for UnityEngine.Transform: the hierarchy and the pose (local position, rotation and scale under the
// parent; world values worked out from them). Reparenting keeps the world pose, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self,
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTrans;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 scale = Vector3.one;

		public Transform parent
		{
			get { return parentTrans; }
			// Only world position and rotation are restored after reparenting, so localScale stays
			// as it was and the world scale changes under a scaled parent; Unity adjusts
			// localScale to keep the world scale. Unity also refuses a parent that is this
			// transform or one of its descendants, while this stub accepts it and forms a cycle in
			// which root never returns.
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				bool was = go.activeInHierarchy;
				if (parentTrans != null)
					parentTrans.children.Remove(this);
				parentTrans = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
				Engine.ActivationChanged(go, was);
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentTrans != null)
					t = t.parentTrans;
				return t;
			}
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 lossyScale
		{
			get { return parentTrans == null ? scale : Vector3.Scale(parentTrans.lossyScale, scale); }
		}

		public Quaternion rotation
		{
			get { return parentTrans == null ? localRot : parentTrans.rotation * localRot; }
			set { localRot = parentTrans == null ? value : Quaternion.Inverse(parentTrans.rotation) * value; }
		}

		public Vector3 position
		{
			get { return parentTrans == null ? localPos : parentTrans.TransformPoint(localPos); }
			set { localPos = parentTrans == null ? value : parentTrans.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			// World scale is applied per axis before rotation, so under a rotated parent with
			// non-uniform scale this differs from Unity, which uses the full local-to-world
			// matrix.
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			Rotate(eulerAngles, Space.Self);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
				localRot = localRot * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(Vector3 axis, float angle)
		{
			Rotate(axis, angle, Space.Self);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self)
				localRot = localRot * q;
			else
				rotation = q * rotation;
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform Find(string name)
		{
			return FindChild(name);
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}

		internal IEnumerable<Transform> Descendants()
		{
			yield return this;
			foreach (Transform c in children.ToArray())
				foreach (Transform d in c.Descendants())
					yield return d;
		}
	}
}
