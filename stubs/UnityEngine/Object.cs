// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour: the object model with Unity's
// fake null, Instantiate (a copy of the hierarchy whose inner references point into the copy), Destroy at the frame's
// end, the lifecycle calls and SendMessage by reflection. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName;

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object o)
		{
			if (o == null)
				return IsNull(this);
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Engine.QueueDestroy(obj, Time.time + t);
		}

		/// <summary>
		/// Only a GameObject is accepted here, so passing a component throws an
		/// InvalidCastException, whereas Unity also accepts a component and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
				if (go && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c))
							return c;
			return null;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal Transform trans;
		[NonSerialized] internal bool keep;
		internal bool active = true;
		internal string objTag = "Untagged";
		internal int objLayer;

		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			Engine.objects.Add(this);
		}

		internal GameObject(string name, bool bare)
		{
			this.name = name;
		}

		public Transform transform { get { return trans; } }
		/// <summary>
		/// Any tag string and any layer number are taken here, unlike Unity, which throws on
		/// setting a tag that is not defined and rejects a layer outside 0 to 31.
		/// </summary>
		public string tag { get { return objTag; } set { objTag = value; } }
		public int layer { get { return objLayer; } set { objLayer = value; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			Engine.ActivationChanged(this, was);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in trans.Descendants())
				t.gameObject.SetActive(value);
		}

		/// <summary>
		/// A tag that is not defined simply gives false in this stub, where Unity reports an error.
		/// </summary>
		public bool CompareTag(string t)
		{
			return objTag == t;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Added(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is Transform)
				trans = (Transform)c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					list.Add((T)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Transform t in trans.Descendants())
				if (t.gameObject.activeInHierarchy)
					list.AddRange(t.gameObject.GetComponents<T>());
			return list.ToArray();
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>
		/// Only an exact name matches here, while Unity also reads a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go && go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go && go.objTag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public void SendMessageUpwards(string methodName)
		{
			SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = trans; t != null; t = t.parent)
				any |= Messages.Send(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.trans; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public bool CompareTag(string t) { return go.CompareTag(t); }

		public Camera camera { get { return go.camera; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Renderer renderer { get { return go.renderer; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal string methodName;
		internal MonoBehaviour owner;
		internal object wait;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		[NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();
		[NonSerialized] internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, 0);
			return Engine.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (c.methodName == methodName)
					c.done = true;
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, rate = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke()
		{
			invokes.Clear();
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(i => i.method == methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
