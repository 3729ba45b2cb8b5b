// Stand-in for the Unity engine's player loop. The host (play/, tests/) registers a builder for each
// scene, loads one, and steps frames of 1/30 s. A frame runs, in Unity's order: trigger contacts,
// Start, Update, Invoke, coroutines, tweens (Ticked), LateUpdate, end-of-frame destroys, and then a
// level load asked for during the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame here lasts exactly 1/30 s of game time, times Time.timeScale, so runs repeat
		/// exactly; in Unity deltaTime follows the real length of each frame.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		/// <summary>Where everything the engine and the stand-ins print goes.</summary>
		public static Action<string> Print = Console.WriteLine;
		/// <summary>Errors logged this run (Debug.LogError, exceptions in scripts, missing receivers).</summary>
		public static readonly List<string> Errors = new List<string>();
		public static bool QuitRequested;
		/// <summary>How many scenes have loaded.</summary>
		public static int SceneLoads { get; private set; }
		/// <summary>Raised each frame after Update, Invoke and coroutines: tweens advance here.</summary>
		public static event Action Ticked;
		/// <summary>Raised by Reset: the stand-ins clear their static state.</summary>
		public static event Action Resetting;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static bool building;
		static string pendingLevel;
		internal static double clock;
		internal static int frame;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Loads a scene now: every object not kept by DontDestroyOnLoad goes, the builder
		/// runs, then Awake and OnEnable run for what it made.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered"); return; }
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.persistent).ToList())
				DestroyNow(go);
			Application.loadedLevelName = name;
			SceneLoads++;
			Print("[scene] " + name);
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			for (int i = 0; i < pendingAwake.Count; i++)
			{
				MonoBehaviour mb = pendingAwake[i];
				if (!mb.destroyed && !mb.gameObject.isPrefab && mb.gameObject.activeInHierarchy) Activate(mb);
			}
			pendingAwake.Clear();
			FlushDestroys();
		}

		public static void Step()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			clock += Time.deltaTime;
			Input.NextFrame();
			Contacts();
			foreach (MonoBehaviour mb in Behaviours().ToList())
				if (!mb.started && mb.awoken && Live(mb) && mb.isActiveAndEnabled) { mb.started = true; CallIfFound(mb, "Start"); }
			foreach (MonoBehaviour mb in Behaviours().ToList())
				if (mb.started && Live(mb) && mb.isActiveAndEnabled) CallIfFound(mb, "Update");
			foreach (Invocation inv in invocations.ToList())
				if (invocations.Contains(inv) && inv.due <= clock + 1e-6)
				{
					invocations.Remove(inv);
					if (Live(inv.owner)) CallMethod(inv.owner, inv.method, null, false);
				}
			foreach (Routine r in routines.ToList()) if (!r.done) Resume(r);
			Ticked?.Invoke();
			foreach (MonoBehaviour mb in Behaviours().ToList())
				if (mb.started && Live(mb) && mb.isActiveAndEnabled) CallIfFound(mb, "LateUpdate");
			FlushDestroys();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		/// <summary>Steps the frames that make up the given seconds of real time.</summary>
		public static void Wait(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		/// <summary>Everything goes: objects (kept ones too), prefabs, resources, prefs, time, input.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			objects.Clear(); toDestroy.Clear(); pendingAwake.Clear(); routines.Clear(); invocations.Clear(); contacts.Clear();
			pendingLevel = null; building = false; clock = 0; frame = 0; QuitRequested = false;
			Time.timeScale = 1f; Time.deltaTime = 0f;
			Application.loadedLevelName = string.Empty;
			AudioListener.pause = false;
			QualitySettings.SetQualityLevel(1);
			Input.Clear();
			PlayerPrefs.DeleteAll();
			Resources.Clear();
			Errors.Clear();
			Resetting?.Invoke();
		}

		/// <summary>Takes a built object out of the scene and keeps it as an asset to Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.isPrefab = true;
				objects.Remove(t.gameObject);
			}
			return go;
		}

		/// <summary>Presses and lets go of a key: GetKeyDown the next frame, GetKeyUp the one after.</summary>
		public static void TapKey(KeyCode key) { Input.Tap(key); }

		public static IEnumerable<GameObject> Roots { get { return objects.Where(g => g.transform.parent == null).ToList(); } }

		// ---- objects

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToList(); }
		static IEnumerable<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()); }
		static bool Live(MonoBehaviour mb) { return !mb.destroyed && !mb.gameObject.destroyed; }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in SceneObjects().Where(g => g.activeInHierarchy))
			{
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.gameObject.isPrefab) return;
			if (building) pendingAwake.Add(mb);
			else if (c.gameObject.activeInHierarchy) Activate(mb);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				CallIfFound(mb, "Awake");
			}
			if (Live(mb) && mb.enabled && mb.gameObject.activeInHierarchy) CallIfFound(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.isPrefab) return;
			// As Unity: a collider turned off loses its contacts without OnTriggerExit; back on, it meets them anew.
			if (!nowActive) contacts.RemoveWhere(p => !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy);
			List<MonoBehaviour> affected = new List<MonoBehaviour>();
			Subtree(go.transform, affected);
			foreach (MonoBehaviour mb in affected)
			{
				if (!Live(mb)) continue;
				if (nowActive)
				{
					if (building && !mb.awoken) { if (!pendingAwake.Contains(mb)) pendingAwake.Add(mb); }
					else if (mb.gameObject.activeInHierarchy) Activate(mb);
				}
				else
				{
					routines.RemoveAll(r => r.owner == (object)mb);
					if (mb.awoken && mb.enabled) CallIfFound(mb, "OnDisable");
				}
			}
		}

		// The objects whose activeInHierarchy follows go: go and the descendants that are active themselves.
		static void Subtree(Transform t, List<MonoBehaviour> list)
		{
			list.AddRange(t.gameObject.components.OfType<MonoBehaviour>());
			foreach (Transform child in t.children.ToArray())
				if (child.gameObject.activeSelf) Subtree(child, list);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken || !mb.gameObject.activeInHierarchy || b.gameObject.isPrefab) return;
			CallIfFound(mb, b.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void DestroyLater(Object obj) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }

		static void FlushDestroys()
		{
			while (toDestroy.Count > 0)
			{
				Object obj = toDestroy[0];
				toDestroy.RemoveAt(0);
				if (!obj.destroyed) DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = obj as Component;
				// Destroying a Transform here only marks it destroyed, so it compares equal to
				// null while its GameObject and children stay; Unity refuses with an error and
				// leaves the Transform as it was.
				if (c == null || c is Transform) { obj.destroyed = true; return; }
				MonoBehaviour one = c as MonoBehaviour;
				if (one != null && one.awoken && one.enabled && c.gameObject.activeInHierarchy) CallIfFound(one, "OnDisable");
				if (one != null && one.awoken) CallIfFound(one, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				routines.RemoveAll(r => r.owner == (object)c);
				invocations.RemoveAll(i => i.owner == (object)c);
				return;
			}
			if (go.activeInHierarchy && !go.isPrefab)
			{
				List<MonoBehaviour> affected = new List<MonoBehaviour>();
				Subtree(go.transform, affected);
				foreach (MonoBehaviour mb in affected) if (Live(mb) && mb.awoken && mb.enabled) CallIfFound(mb, "OnDisable");
			}
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			{
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>())
					if (mb.awoken && !mb.destroyed) CallIfFound(mb, "OnDestroy");
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			routines.RemoveAll(r => r.owner.destroyed);
			invocations.RemoveAll(i => i.owner.destroyed);
		}

		// ---- Instantiate: a deep copy; references inside the copied tree point at the copies.

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source.transform, map).gameObject;
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (Transform t in copy.GetComponentsInChildren<Transform>(true))
			{
				Register(t.gameObject);
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>()) ComponentAdded(mb);
			}
			return original is Component ? map[original] : copy;
		}

		static Transform CloneTree(Transform src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.gameObject.name, src is RectTransform);
			go.tag = src.gameObject.tag;
			go.layer = src.gameObject.layer;
			go.SetActiveRaw(src.gameObject.activeSelf);
			Transform t = go.transform;
			t.localPosition = src.localPosition;
			t.localRotation = src.localRotation;
			t.localScale = src.localScale;
			map[src.gameObject] = go;
			map[src] = t;
			foreach (Component c in src.gameObject.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = go;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.children)
			{
				Transform cc = CloneTree(child, map);
				cc.parentTransform = t;
				t.children.Add(cc);
			}
			return t;
		}

		// As Unity serializes: public fields and [SerializeField] ones.
		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
						yield return f;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Type type = v.GetType();
			if (type.IsArray)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !(v is string) && !(v is Delegate))
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(v, copy, map);
				return copy;
			}
			// Any other reference value, such as a Dictionary or an object of a class without
			// [Serializable], is shared between the original and the copy here; Unity does not
			// serialize such fields, so its clone keeps what the new component's own initializers
			// set.
			return v;
		}

		// ---- messages

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			if (!methodCache.TryGetValue((type, name), out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
				methodCache[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		static MethodInfo Pick(Component c, string name, object value, bool hasValue)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (hasValue)
			{
				MethodInfo one = ms.FirstOrDefault(m => m.GetParameters().Length == 1 &&
					(value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
				if (one != null) return one;
			}
			return ms.FirstOrDefault(m => m.GetParameters().Length == 0);
		}

		/// <summary>Calls a method by name (any access) as Unity's messages do; a method that returns
		/// IEnumerator runs as a coroutine. Returns what the method returned; script errors are logged.</summary>
		internal static object CallMethod(Component c, string name, object value, bool hasValue)
		{
			MethodInfo m = Pick(c, name, value, hasValue);
			if (m == null) return null;
			return Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
		}

		static object Invoke(Component c, MethodInfo m, object[] args)
		{
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (" + c.GetType().Name + "." + m.Name + ")\n" + inner.StackTrace);
				return null;
			}
		}

		static bool CallIfFound(MonoBehaviour mb, string name, object value = null, bool hasValue = false)
		{
			MethodInfo m = Pick(mb, name, value, hasValue);
			if (m == null) return false;
			object result = Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			if (result is IEnumerator && mb.gameObject.activeInHierarchy) StartCoroutine(mb, (IEnumerator)result, null);
			return true;
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
					if (Live(mb) && CallIfFound(mb, name, value, hasValue)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines and Invoke (scaled time)

		class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public double resumeAt;
			public int readyFrame;
			public Coroutine handle = new Coroutine();
			public Routine waitingFor;
			public bool done;
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, name = name, body = body };
			r.handle.routine = r;
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		static void Resume(Routine r)
		{
			if (!routines.Contains(r) || !Live(r.owner)) return;
			if (r.waitingFor != null) { if (!r.waitingFor.done) return; }
			else if (frame < r.readyFrame || clock + 1e-6 < r.resumeAt) return;
			Advance(r);
		}

		static void Advance(Routine r)
		{
			r.waitingFor = null;
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " (coroutine of " + r.owner.GetType().Name + ")\n" + e.StackTrace);
				more = false;
			}
			if (!more) { Finish(r); return; }
			object y = r.body.Current;
			r.readyFrame = frame + 1;
			r.resumeAt = 0;
			if (y is WaitForSeconds) { r.resumeAt = clock + ((WaitForSeconds)y).seconds; r.readyFrame = frame; }
			else if (y is Coroutine) r.waitingFor = ((Coroutine)y).routine as Routine;
			else if (y is IEnumerator) r.waitingFor = StartCoroutine(r.owner, (IEnumerator)y, null)?.routine as Routine;
		}

		static void Finish(Routine r) { r.done = true; routines.Remove(r); }

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines.Where(r => r.owner == (object)owner && r.name == name).ToList()) Finish(r);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invocations.Add(new Invocation { owner = owner, method = method, due = clock + Math.Max(delay, 0f) });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invocations.RemoveAll(i => i.owner == (object)owner && i.method == method);
		}


		// ---- levels

		internal static void RequestLevel(string name) { pendingLevel = name; }

		// ---- trigger contacts: a trigger and a solid collider are inside each other when their
		// positions lie within their radii.

		static void Contacts()
		{
			List<Collider> all = SceneObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			// A pair is only ever one trigger and one solid collider on different roots, and they
			// meet when the distance between their transforms' positions is at most the sum of
			// their radii; Unity tests the colliders' real shapes, needs a Rigidbody on one of the
			// two, and can also pair two triggers.
			foreach (Collider trigger in all.Where(c => c.isTrigger))
				foreach (Collider body in all.Where(c => !c.isTrigger))
					if (trigger.transform.root != body.transform.root &&
						Vector3.Distance(trigger.transform.position, body.transform.position) <= trigger.radius + body.radius)
						now.Add((trigger, body));
			HashSet<(Collider, Collider)> before = contacts;
			contacts = now;
			foreach ((Collider, Collider) pair in now.ToList())
				Touch(pair, before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider, Collider) pair in before)
				if (!now.Contains(pair) && Alive(pair.Item1) && Alive(pair.Item2)) Touch(pair, "OnTriggerExit");
		}

		static bool Alive(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		/// <summary>
		/// Only the components on the two colliders' own GameObjects get the message here; Unity
		/// also sends it to the GameObject that holds the Rigidbody the collider is attached to.
		/// </summary>
		static void Touch((Collider, Collider) pair, string message)
		{
			if (!Alive(pair.Item1) || !Alive(pair.Item2)) return;
			foreach (MonoBehaviour mb in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (Live(mb)) CallIfFound(mb, message, pair.Item2, true);
			if (!Alive(pair.Item1) || !Alive(pair.Item2)) return;
			foreach (MonoBehaviour mb in pair.Item2.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (Live(mb)) CallIfFound(mb, message, pair.Item1, true);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal object routine;
	}
}
