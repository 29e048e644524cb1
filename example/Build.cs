// Small helpers with which the example builds what Unity's scenes and prefabs held.
using UnityEngine;

static class B
{
	// A new active object, its local pose at zero under the parent.
	public static GameObject Go(string name, Transform parent = null, string tag = null, int layer = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		if (tag != null)
			go.tag = tag;
		go.layer = layer;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	public static BoxCollider Box(GameObject go, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}
}
