// Stand-in for Unity's physics, plain: BoxColliders as axis-aligned boxes scaled by lossyScale, Physics.Raycast
// returning the nearest hit on the mask's layers, and OnTriggerEnter sent to both objects when two boxes start to
// overlap. No rigid bodies, no forces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual bool Bounds(out Vector3 min, out Vector3 max)
		{
			min = max = Vector3.zero;
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box ignores the transform's rotation and stays aligned to the world axes, whereas in
		/// Unity a BoxCollider turns with its transform.
		/// </summary>
		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
			Vector3 c = transform.TransformPoint(center);
			min = c - half;
			max = c + half;
			return true;
		}
	}

	/// <summary>
	/// Only collider is filled, whereas Unity's RaycastHit also carries point, normal and distance.
	/// </summary>
	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		int mask;

		public static implicit operator int(LayerMask m)
		{
			return m.mask;
		}

		public static implicit operator LayerMask(int m)
		{
			return new LayerMask { mask = m };
		}

		public static int NameToLayer(string name)
		{
			// Only these two names map to layers, whereas Unity looks names up in the project's
			// layer settings.
			switch (name)
			{
			case "Enemy":
				return 8;
			case "player":
				return 9;
			}
			return -1;
		}
	}

	public static class Physics
	{
		internal static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> colliders = new List<Collider>();
		static float collidersAt = -1;

		internal static void Reset()
		{
			touching.Clear();
			collidersAt = -1;
		}

		// The colliders of the frame, gathered once a frame; each query checks that they are still live.
		static List<Collider> Live()
		{
			if (collidersAt != Time.realtimeSinceStartup)
			{
				collidersAt = Time.realtimeSinceStartup;
				colliders.Clear();
				foreach (GameObject go in Engine.objects)
					if (!go.destroyed && go.activeInHierarchy)
						foreach (Component c in go.components)
							if (c is Collider)
								colliders.Add((Collider)c);
			}
			return colliders.FindAll(c => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hit, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			return Raycast(origin, direction, out hit, distance, -1);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			foreach (Collider c in Live())
			{
				Vector3 min, max;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Bounds(out min, out max))
					continue;
				float t = Enter(origin, d, min, max);
				// A ray that starts inside a box gets t of 0 and hits it, whereas Unity's Raycast
				// skips colliders that contain the origin.
				if (t >= 0 && t <= best)
				{
					best = t;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		static float[] Axes(Vector3 v)
		{
			return new float[] { v.x, v.y, v.z };
		}

		static float Enter(Vector3 origin, Vector3 direction, Vector3 low, Vector3 high)
		{
			float[] o = Axes(origin), d = Axes(direction), min = Axes(low), max = Axes(high);
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < min[i] || o[i] > max[i])
						return -1;
					continue;
				}
				float a = (min[i] - o[i]) / d[i], b = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
				if (near > far)
					return -1;
			}
			return near;
		}

		internal static void Triggers()
		{
			List<Collider> all = Live();
			int n = all.Count;
			Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
			bool[] box = new bool[n];
			bool[] listens = new bool[n];
			for (int i = 0; i < n; i++)
			{
				box[i] = all[i].Bounds(out mins[i], out maxs[i]);
				listens[i] = Listens(all[i].gameObject);
			}
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					// Any two overlapping boxes qualify, with no isTrigger flag or Rigidbody
					// needed as in Unity.
					if (!box[i] || !box[j] || !(listens[i] || listens[j]) || all[i].gameObject == all[j].gameObject)
						continue;
					if (mins[i].x > maxs[j].x || mins[j].x > maxs[i].x || mins[i].y > maxs[j].y || mins[j].y > maxs[i].y
						|| mins[i].z > maxs[j].z || mins[j].z > maxs[i].z)
						continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(all[i], all[j]);
					now.Add(pair);
					if (!touching.Contains(pair))
						entered.Add(pair);
				}
			touching = now;
			foreach (KeyValuePair<Collider, Collider> pair in entered)
			{
				Messages.Send(pair.Key.gameObject, "OnTriggerEnter", pair.Value);
				Messages.Send(pair.Value.gameObject, "OnTriggerEnter", pair.Key);
			}
		}

		static bool Listens(GameObject go)
		{
			foreach (Component c in go.components)
				if (c is MonoBehaviour && Messages.Find(c.GetType(), "OnTriggerEnter", 1) != null)
					return true;
			return false;
		}
	}
}
