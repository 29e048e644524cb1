// Stand-in for Unity's player loop: the frame (Start, Update, coroutines, invokes, LateUpdate, destruction at the
// frame's end), activation and the lifecycle calls, scene loading, SendMessage by reflection and Instantiate's copy.
// Host is not Unity API: it is the hand with which the example does Unity's part (step a frame, register scenes,
// set the input, reset for a fresh run).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<Action> later = new List<Action>();
		public static string PrefsFolder = ".";
		public static bool Ended;

		public static void Scene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void Load(string name)
		{
			scenes[name]();
		}

		public static void Later(Action action)
		{
			later.Add(action);
		}

		public static void End()
		{
			Ended = true;
		}

		public static void KeyUp(KeyCode key)
		{
			Input.next.keysUp.Add(key);
		}

		public static void Finger(Vector3 screenPos)
		{
			Input.next.down = true;
			Input.next.position = screenPos;
		}

		public static void Release()
		{
			Input.next.down = false;
		}

		public static void Step(float seconds)
		{
			Engine.Step(seconds);
		}

		public static void Reset()
		{
			foreach (GameObject go in Engine.objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			Engine.objects.Clear();
			Engine.destroys.Clear();
			Engine.pendingLoad = null;
			Physics.Reset();
			scenes.Clear();
			later.Clear();
			Ended = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Random.Seed(1);
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (a.GetName().Name == "Assembly-CSharp")
					foreach (Type t in a.GetTypes())
						ResetStatics(t);
			PaymentJoy.Reset();
		}

		static void ResetStatics(Type t)
		{
			if (t.ContainsGenericParameters)
				return;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null)
			{
				// Reflection will not run a type initializer twice; a call emitted by hand does.
				System.Reflection.Emit.DynamicMethod rerun = new System.Reflection.Emit.DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
				System.Reflection.Emit.ILGenerator il = rerun.GetILGenerator();
				il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
				il.Emit(System.Reflection.Emit.OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}
	}

	internal static class Engine
	{
		internal class Invocation
		{
			public string method;
			public float at;
			public float rate;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static AsyncOperation pendingLoad;
		internal static string pendingName;
		static int frame;

		internal static void Step(float seconds)
		{
			frame++;
			Time.Advance(seconds);
			Input.Advance();
			List<Action> now = Host.later;
			Host.later = new List<Action>();
			foreach (Action a in now)
				a();
			if (Time.deltaTime > 0)
				Physics.Triggers();
			// No FixedUpdate is called anywhere in this step, unlike Unity, which calls
			// FixedUpdate on its own fixed timestep; here triggers are checked once per step and
			// only when time has moved.
			ForEach(mb => mb.isEnabled && !mb.started, StartBehaviour);
			ForEach(mb => mb.isEnabled, mb => { if (!mb.started) StartBehaviour(mb); else Call(mb, "Update"); });
			ForEach(mb => true, RunCoroutines);
			ForEach(mb => mb.isEnabled && !mb.started, StartBehaviour);
			ForEach(mb => true, RunInvokes);
			ForEach(mb => mb.isEnabled && mb.started, mb => Call(mb, "LateUpdate"));
			EndOfFrame();
		}

		static void ForEach(Predicate<MonoBehaviour> when, Action<MonoBehaviour> action)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && mb.awoken && go.activeInHierarchy && when(mb))
						action(mb);
				}
			}
		}

		static void StartBehaviour(MonoBehaviour mb)
		{
			mb.started = true;
			Call(mb, "Start");
		}

		static void RunCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in mb.coroutines.ToArray())
				if (!c.done && Ready(c))
					Advance(c);
			mb.coroutines.RemoveAll(c => c.done);
		}

		static bool Ready(Coroutine c)
		{
			object w = c.wait;
			if (w is int)
				return (int)w < frame;
			if (w is float)
				return Time.time >= (float)w;
			if (w is Coroutine)
				return ((Coroutine)w).done;
			if (w is AsyncOperation)
				return ((AsyncOperation)w).isDone;
			return true;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				return;
			}
			object y = c.routine.Current;
			// Any other yielded value resumes on the next step's coroutine pass; Unity resumes a
			// WaitForEndOfFrame at the end of the current frame instead.
			if (y is WaitForSeconds && ((WaitForSeconds)y).seconds > 0)
				c.wait = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is IEnumerator)
				c.wait = Start(c.owner, (IEnumerator)y, null);
			else if (y is Coroutine || y is AsyncOperation)
				c.wait = y;
			else
				c.wait = frame;
		}

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { routine = routine, methodName = name, owner = mb };
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				c.done = true;
				return c;
			}
			mb.coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			foreach (Invocation i in mb.invokes.ToArray())
			{
				if (Time.time < i.at || !mb.invokes.Contains(i))
					continue;
				if (i.rate >= 0)
					i.at += Math.Max(i.rate, 0.0001f);
				else
					mb.invokes.Remove(i);
				Call(mb, i.method);
			}
		}

		internal static void Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = Messages.Find(mb.GetType(), method, 0);
			if (m == null)
				return;
			object r = Run(m, mb, null);
			if (r is IEnumerator && mb.gameObject.activeInHierarchy)
				Start(mb, (IEnumerator)r, null);
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		internal static object Run(MethodInfo m, MonoBehaviour mb, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && c.gameObject.activeInHierarchy)
				Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
				Call(mb, "OnEnable");
		}

		static void Sleep(MonoBehaviour mb)
		{
			foreach (Coroutine c in mb.coroutines)
				c.done = true;
			mb.coroutines.Clear();
			if (mb.isEnabled && mb.awoken)
				Call(mb, "OnDisable");
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			if (go.trans == null || go.activeInHierarchy == was)
				return;
			Propagate(go, !was);
		}

		static void Propagate(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed)
					continue;
				if (active)
				{
					if (go.activeInHierarchy)
						Wake(mb);
				}
				else
					Sleep(mb);
			}
			foreach (Transform child in go.trans.children.ToArray())
				if (child.gameObject.active)
					Propagate(child.gameObject, active);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken || !b.gameObject.activeInHierarchy)
				return;
			Call(mb, b.isEnabled ? "OnEnable" : "OnDisable");
		}

		internal static void QueueDestroy(Object obj, float at)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, at));
		}

		static void EndOfFrame()
		{
			List<KeyValuePair<Object, float>> due = destroys.FindAll(d => d.Value <= Time.time);
			destroys.RemoveAll(d => d.Value <= Time.time);
			foreach (KeyValuePair<Object, float> d in due)
				DestroyNow(d.Key);
			if (pendingLoad != null)
			{
				AsyncOperation op = pendingLoad;
				pendingLoad = null;
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.trans.parent == null && !go.keep)
						DestroyNow(go);
				Host.scenes[pendingName]();
				op.isDone = true;
			}
			objects.RemoveAll(go => go.destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && c.gameObject.activeInHierarchy)
				{
					Sleep(mb);
					Call(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.activeInHierarchy)
				Propagate(go, false);
			foreach (Transform t in go.trans.Descendants())
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
						Call((MonoBehaviour)c, "OnDestroy");
			if (go.trans.parent != null)
				go.trans.parent.children.Remove(go.trans);
			foreach (Transform t in go.trans.Descendants())
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components)
					c.destroyed = true;
			}
		}
	}

	internal static class Messages
	{
		static Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		static MethodInfo[] All(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> methods;
			if (!cache.TryGetValue(type, out methods))
				cache[type] = methods = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (!methods.TryGetValue(name, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				found = list.ToArray();
				methods[name] = found;
			}
			return found;
		}

		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			foreach (MethodInfo m in All(type, name))
				if (m.GetParameters().Length == parameters)
					return m;
			return null;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go || !go.activeInHierarchy)
				return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed)
					continue;
				if (Invoke(mb, name, value))
					any = true;
			}
			return any;
		}

		internal static bool Invoke(MonoBehaviour mb, string name, object value)
		{
			MethodInfo[] all = All(mb.GetType(), name);
			MethodInfo chosen = null;
			object[] args = null;
			foreach (MethodInfo m in all)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					chosen = m;
					args = new object[] { value };
					break;
				}
				if (ps.Length == 1 && value is IConvertible && ps[0].ParameterType.IsPrimitive)
				{
					chosen = m;
					args = new object[] { Convert.ChangeType(value, ps[0].ParameterType) };
				}
			}
			if (chosen == null)
				chosen = Find(mb.GetType(), name, 0);
			if (chosen == null)
				return false;
			object r = Engine.Run(chosen, mb, args);
			if (r is IEnumerator)
				Engine.Start(mb, (IEnumerator)r, null);
			return true;
		}
	}

	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = Structure(source, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.trans.localPos = position ?? source.trans.position;
			copy.trans.localRot = rotation ?? source.trans.rotation;
			Engine.objects.Add(copy);
			foreach (Transform t in copy.trans.Descendants())
				if (t != copy.trans)
					Engine.objects.Add(t.gameObject);
			if (copy.activeSelf)
				Engine.ActivationChanged(copy, false);
			return (Object)map[original];
		}

		static GameObject Structure(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, true);
			copy.active = source.active;
			copy.objTag = source.objTag;
			copy.objLayer = source.objLayer;
			map[source] = copy;
			foreach (Component c in source.components)
			{
				if (c.destroyed)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.trans.children)
			{
				GameObject cg = Structure(child.gameObject, map);
				cg.trans.parentTrans = copy.trans;
				copy.trans.children.Add(cg.trans);
			}
			return copy;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			// Every instance field declared in this assembly is copied, private ones included,
			// unlike Unity's Instantiate, which copies private fields only when they are marked
			// SerializeField.
			return f.IsPublic || f.DeclaringType.Assembly == typeof(Cloner).Assembly;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null)
				return null;
			object mapped;
			if (value is Object)
				return map.TryGetValue(value, out mapped) ? mapped : value;
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string)
				return value;
			if (value is Array)
			{
				Array a = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			// Generic dictionaries are copied entry by entry here; Unity does not serialize
			// dictionaries, so its Instantiate does not carry their contents over to the clone.
			if (value is IDictionary && type.IsGenericType)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in (IDictionary)value)
					copy.Add(e.Key, Remap(e.Value, map));
				return copy;
			}
			if (value is IList && type.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object o in (IList)value)
					copy.Add(Remap(o, map));
				return copy;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType && type.Assembly != typeof(object).Assembly)
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
