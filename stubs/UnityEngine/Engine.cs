/*
 * Stand-in for the engine's player loop. Engine (internal) holds the scene objects, the message
 * order (Awake/OnEnable on creation, Start before the first Update, FixedUpdate every 0.02 s of
 * scaled time, Update, invokes and coroutines, LateUpdate, OnGUI, end of frame), the cloning done
 * by Instantiate, destruction and level loading. EngineHost is the small surface a host uses to
 * drive it: scene builders, prefabs, frames, input and a fresh start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Registers the builder of a scene; the registration order is the build order.</summary>
		public static void RegisterScene(string name, Action build)
		{
			Engine.scenes[name] = build;
			Engine.buildOrder.Add(name);
		}

		/// <summary>Runs host code that creates objects as a scene file would: Awake and OnEnable
		/// of what it creates run when it returns, after every field is set.</summary>
		public static void Build(Action build)
		{
			Engine.Build(build);
		}

		/// <summary>Takes an object and its children out of the scene: a prefab asset.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			Engine.SetAsset(go, true);
			return go;
		}

		/// <summary>Makes an object a prefab that Resources.Load(path) gives.</summary>
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			Engine.resources[path] = MakeAsset(prefab);
		}

		/// <summary>Loads a scene at once (outside a frame), as the player does at start.</summary>
		public static void Start(string scene)
		{
			Engine.LoadLevelNow(scene);
			Engine.EndOfFrame();
		}

		public static void Step(float seconds)
		{
			Engine.Step(seconds);
		}

		public static void PressKey(KeyCode key)
		{
			Input.pendingKeys.Add(key);
		}

		public static void PressMouse(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.pendingMouse = true;
		}

		public static void SetAxis(string axisName, float value)
		{
			Input.axes[axisName] = value;
		}

		public static bool QuitRequested
		{
			get { return Engine.quitRequested; }
		}

		public static GameObject[] SceneObjects
		{
			get { return Engine.sceneObjects.ToArray(); }
		}

		/// <summary>Forgets every object, scene, prefab, pending call, input and PlayerPrefs read: a fresh player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Engine.sceneObjects.ToArray())
			{
				Engine.DestroyNow(go);
			}
			foreach (GameObject go in Engine.resources.Values)
			{
				go.destroyed = true;
			}
			Engine.sceneObjects.Clear();
			Engine.behaviours.Clear();
			Engine.colliders.Clear();
			Engine.scenes.Clear();
			Engine.buildOrder.Clear();
			Engine.resources.Clear();
			Engine.invokes.Clear();
			Engine.coroutines.Clear();
			Engine.destroyQueue.Clear();
			Engine.pendingLevel = null;
			Engine.quitRequested = false;
			Engine.loadedLevelName = string.Empty;
			Engine.loadedLevel = -1;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
		}
	}

	internal static class Engine
	{
		internal struct PendingInvoke
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public int frame;
		}

		internal struct PendingDestroy
		{
			public Object target;
			public float time;
		}

		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> buildOrder = new List<string>();
		internal static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingDestroy> destroyQueue = new List<PendingDestroy>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		internal static List<GameObject> building;
		internal static string pendingLevel;
		internal static AsyncOperation pendingOperation;
		internal static string loadedLevelName = string.Empty;
		internal static int loadedLevel = -1;
		internal static bool quitRequested;

		#region Objects
		internal static void Register(GameObject go)
		{
			sceneObjects.Add(go);
			if (building != null)
			{
				building.Add(go);
			}
		}

		internal static void SetAsset(GameObject go, bool asset)
		{
			go.isAsset = asset;
			if (asset)
			{
				sceneObjects.Remove(go);
			}
			else if (!sceneObjects.Contains(go))
			{
				Register(go);
			}
			foreach (Transform child in go.transform.children)
			{
				SetAsset(child.gameObject, asset);
			}
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour)
			{
				behaviours.Add((MonoBehaviour)c);
			}
			if (c is Collider)
			{
				colliders.Add((Collider)c);
			}
			return c;
		}

		/// <summary>Awake and OnEnable of a component added at run time to an active scene object.</summary>
		internal static void Awaken(GameObject go, Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && building == null && !go.isAsset && go.active)
			{
				b.awoken = true;
				CallMessage(b, "Awake", null);
				if (b.enabled && !b.destroyed)
				{
					CallMessage(b, "OnEnable", null);
				}
			}
		}

		internal static void Build(Action build)
		{
			List<GameObject> outer = building;
			List<GameObject> created = new List<GameObject>();
			building = created;
			try
			{
				build();
			}
			finally
			{
				building = outer;
			}
			if (outer != null)
			{
				outer.AddRange(created);
				return;
			}
			foreach (GameObject go in created)
			{
				if (!go.isAsset && go.active)
				{
					Activate(go);
				}
			}
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed || !go.active)
				{
					continue;
				}
				if (!b.awoken)
				{
					b.awoken = true;
					CallMessage(b, "Awake", null);
				}
				if (b.enabled && !b.destroyed && go.active)
				{
					CallMessage(b, "OnEnable", null);
				}
			}
		}

		internal static void SetActive(GameObject go, bool state)
		{
			if (go.activeSelf == state || go.destroyed)
			{
				return;
			}
			go.activeSelf = state;
			if (go.isAsset || building != null)
			{
				return;
			}
			// Only this object's own behaviours get OnEnable here, or OnDisable below, unlike
			// Unity, which sends them to the behaviours of its active children as well.
			if (state)
			{
				Activate(go);
				return;
			}
			foreach (Coroutine c in coroutines)
			{
				if (c.owner.gameObject == go)
				{
					c.done = true;
				}
			}
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && b.enabled)
				{
					CallMessage(b, "OnDisable", null);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components.ToArray())
				{
					DestroyNow(c);
				}
				go.destroyed = true;
				sceneObjects.Remove(go);
				go.transform.SetParentRaw(null);
				return;
			}
			Component component = obj as Component;
			if (component == null)
			{
				obj.destroyed = true;
				return;
			}
			MonoBehaviour b = component as MonoBehaviour;
			// Only OnDestroy is sent on destruction, unlike Unity, which first sends OnDisable to
			// an enabled behaviour of an active object.
			if (b != null && b.awoken)
			{
				CallMessage(b, "OnDestroy", null);
			}
			component.destroyed = true;
			component.gameObject.components.Remove(component);
			if (b != null)
			{
				behaviours.Remove(b);
				invokes.RemoveAll(i => i.owner == b);
			}
			if (component is Collider)
			{
				colliders.Remove((Collider)component);
			}
		}
		#endregion

		#region Instantiate
		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject;
			if (original is Component)
			{
				source = ((Component)original).gameObject;
			}
			if (!source)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> created = new List<GameObject>();
			List<GameObject> outer = building;
			building = created;
			GameObject root;
			try
			{
				root = CloneTree(source, null, map);
				root.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component)
					{
						CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
					}
				}
				if (place)
				{
					root.transform.position = position;
					root.transform.rotation = rotation;
				}
			}
			finally
			{
				building = outer;
			}
			if (outer != null)
			{
				outer.AddRange(created);
			}
			else
			{
				foreach (GameObject go in created)
				{
					if (go.active)
					{
						Activate(go);
					}
				}
			}
			return original is Component ? map[original] : root;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeSelf = source.activeSelf;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParentRaw(parent);
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					map[c] = CreateComponent(copy, c.GetType());
				}
			}
			foreach (Transform child in source.transform.children)
			{
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields are copied too unless marked NonSerialized, unlike Unity,
					// whose Instantiate copies only public or SerializeField fields and leaves
					// other private ones as the constructor set them.
					if (f.IsNotSerialized || f.IsInitOnly)
					{
						continue;
					}
					object value;
					if (TryMap(f.GetValue(source), map, out value))
					{
						f.SetValue(target, value);
					}
				}
			}
		}

		/// <summary>What a clone's field gets: objects inside the copied hierarchy point into the
		/// clone, lists and arrays are copied, serializable classes deep-copied; other references
		/// (dictionaries, delegates, plain classes) are left as the clone's constructor made them.</summary>
		static bool TryMap(object value, Dictionary<Object, Object> map, out object result)
		{
			result = value;
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return true;
			}
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				if (map.TryGetValue(o, out mapped))
				{
					result = mapped;
				}
				return true;
			}
			Type type = value.GetType();
			if (type.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object element;
					TryMap(source.GetValue(i), map, out element);
					copy.SetValue(element, i);
				}
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object element in (IList)value)
				{
					object mappedElement;
					TryMap(element, map, out mappedElement);
					copy.Add(mappedElement);
				}
				result = copy;
				return true;
			}
			if (type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && !type.FullName.StartsWith("System."))
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, type, map);
				result = copy;
				return true;
			}
			return false;
		}
		#endregion

		#region Messages
		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (!methodCache.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
						{
							list.Add(m);
						}
					}
				}
				found = list.ToArray();
				methodCache[key] = found;
			}
			return found;
		}

		/// <summary>Calls a message method by name (any visibility), with or without its one
		/// argument; a method that returns IEnumerator starts as a coroutine. False when the
		/// behaviour has no such method.</summary>
		internal static bool CallMessage(MonoBehaviour b, string name, object value)
		{
			MethodInfo[] candidates = Methods(b.GetType(), name);
			if (candidates.Length == 0)
			{
				return false;
			}
			MethodInfo method = candidates[0];
			foreach (MethodInfo m in candidates)
			{
				if ((m.GetParameters().Length == 1) == (value != null))
				{
					method = m;
					break;
				}
			}
			object result = Invoke(b, method, value);
			if (result is IEnumerator)
			{
				StartCoroutine(b, (IEnumerator)result, null);
			}
			return true;
		}

		internal static object CallMethod(MonoBehaviour b, string name, object value)
		{
			MethodInfo[] candidates = Methods(b.GetType(), name);
			if (candidates.Length == 0)
			{
				Debug.LogError("Trying to call " + name + " on " + b.name + ", which does not have it.");
				return null;
			}
			return Invoke(b, candidates[0], value);
		}

		static object Invoke(MonoBehaviour b, MethodInfo method, object value)
		{
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];
			if (parameters.Length == 1)
			{
				Type p = parameters[0].ParameterType;
				if (value == null)
				{
					args[0] = p.IsValueType ? Activator.CreateInstance(p) : null;
				}
				else
				{
					args[0] = p.IsInstanceOfType(value) ? value : (p.IsEnum ? Enum.Parse(p, value.ToString()) : Convert.ChangeType(value, p, System.Globalization.CultureInfo.InvariantCulture));
				}
			}
			try
			{
				return method.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>
		/// Prints only the exception's type, message and first stack line, where Unity logs the
		/// full stack trace.
		/// </summary>
		internal static void LogException(Exception e)
		{
			string[] stack = (e.StackTrace ?? string.Empty).Split('\n');
			Debug.LogError(e.GetType().Name + ": " + e.Message + (stack.Length > 0 ? "\n" + stack[0].TrimEnd() : string.Empty));
		}

		/// <summary>Update, LateUpdate, FixedUpdate and OnGUI, called through cached delegates.</summary>
		static void CallHot(MonoBehaviour b, string name)
		{
			if (b.hot == null)
			{
				b.hot = new Dictionary<string, Action>();
			}
			Action call;
			if (!b.hot.TryGetValue(name, out call))
			{
				call = null;
				foreach (MethodInfo m in Methods(b.GetType(), name))
				{
					if (m.GetParameters().Length == 0 && m.ReturnType == typeof(void))
					{
						call = (Action)Delegate.CreateDelegate(typeof(Action), b, m);
						break;
					}
				}
				b.hot[name] = call;
			}
			if (call == null)
			{
				return;
			}
			try
			{
				call();
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && b.gameObject.active && !b.gameObject.isAsset;
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Advance(c);
			return c;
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
				LogException(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				return;
			}
			c.waitFor = c.routine.Current;
			c.frame = Time.frameCount;
			WaitForSeconds wait = c.waitFor as WaitForSeconds;
			if (wait != null)
			{
				c.resumeTime = Time.time + wait.seconds;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.active || (c.waitFor is WaitForEndOfFrame) != endOfFrame)
				{
					continue;
				}
				bool ready;
				if (endOfFrame)
				{
					ready = true;
				}
				else if (c.waitFor is WaitForSeconds)
				{
					ready = Time.time >= c.resumeTime && Time.frameCount > c.frame;
				}
				else if (c.waitFor is Coroutine)
				{
					ready = ((Coroutine)c.waitFor).done;
				}
				else if (c.waitFor is AsyncOperation)
				{
					ready = ((AsyncOperation)c.waitFor).isDone;
				}
				else
				{
					ready = Time.frameCount > c.frame;
				}
				if (ready)
				{
					Advance(c);
				}
			}
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}
		#endregion

		#region Frames
		internal static void Step(float seconds)
		{
			Time.BeginFrame(seconds);
			Input.BeginFrame();
			RunStarts();
			Time.fixedAccumulator += Time.deltaTime;
			while (Time.timeScale > 0f && Time.fixedAccumulator >= Time.fixedDeltaTime)
			{
				Time.fixedAccumulator -= Time.fixedDeltaTime;
				ForEachRunning("FixedUpdate");
			}
			ForEachRunning("Update");
			RunInvokes();
			RunCoroutines(false);
			ForEachRunning("LateUpdate");
			// OnGUI runs once per frame here, unlike Unity, which calls it once per GUI event,
			// including at least a layout and a repaint pass each frame.
			ForEachRunning("OnGUI");
			RunCoroutines(true);
			EndOfFrame();
		}

		static void ForEachRunning(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (Runs(b) && b.started)
				{
					CallHot(b, message);
				}
			}
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (Runs(b) && !b.started)
				{
					b.started = true;
					CallMessage(b, "Start", null);
				}
			}
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke call in invokes.ToArray())
			{
				if (call.time > Time.time || call.frame == Time.frameCount || !invokes.Contains(call))
				{
					continue;
				}
				invokes.Remove(call);
				if (!call.owner.destroyed)
				{
					CallMethod(call.owner, call.method, null);
				}
			}
		}

		/// <summary>Destroys what is due and loads a pending level, until neither is left.</summary>
		internal static void EndOfFrame()
		{
			bool busy = true;
			while (busy)
			{
				busy = false;
				foreach (PendingDestroy d in destroyQueue.ToArray())
				{
					if (d.time <= Time.time)
					{
						destroyQueue.Remove(d);
						DestroyNow(d.target);
						busy = true;
					}
				}
				if (pendingLevel != null)
				{
					string level = pendingLevel;
					pendingLevel = null;
					LoadLevelNow(level);
					busy = true;
				}
			}
		}

		internal static void LoadLevelNow(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in sceneObjects.ToArray())
			{
				if (go.transform.parent == null && !go.keepOnLoad)
				{
					DestroyNow(go);
				}
			}
			loadedLevelName = name;
			loadedLevel = buildOrder.IndexOf(name);
			Time.LevelLoaded();
			Build(build);
			foreach (GameObject go in sceneObjects.ToArray())
			{
				go.SendMessage("OnLevelWasLoaded", loadedLevel, SendMessageOptions.DontRequireReceiver);
			}
			if (pendingOperation != null)
			{
				pendingOperation.isDone = true;
				pendingOperation = null;
			}
			RunStarts();
		}
		#endregion
	}
}
