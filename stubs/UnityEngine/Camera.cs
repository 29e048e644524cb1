// Stand-in for UnityEngine.Camera and Screen: a portrait phone screen and the camera's projection (perspective by
// fieldOfView, or orthographic) between the world and screen pixels. Nothing is rendered.
using System;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public static Camera mainCamera { get { return main; } }

		// An orthographic view spans one unit each side of its centre (Unity's default size).
		float HalfHeight(float depth)
		{
			return orthographic ? 1 : depth * (float)Math.Tan(fieldOfView * Math.PI / 360);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(l.z), w = h * Screen.width / Screen.height;
			return new Vector3((l.x / w + 1) * 0.5f * Screen.width, (l.y / h + 1) * 0.5f * Screen.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float h = HalfHeight(s.z), w = h * Screen.width / Screen.height;
			Vector3 l = new Vector3((s.x / Screen.width * 2 - 1) * w, (s.y / Screen.height * 2 - 1) * h, s.z);
			return transform.position + transform.rotation * l;
		}
	}
}
