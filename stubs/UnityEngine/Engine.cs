// Stand-in for the Unity player loop. The host (or a test) drives it: it registers scene set-ups, loads a scene,
// queues touches and calls Step for each frame. One frame runs, in Unity's order: touches into Input, Start,
// 2D physics, OnMouseOver, Update, coroutines and Invoke, OnGUI, end-of-frame coroutines, destroys, scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private const float GRAVITY = -9.81f;
		private const float EPSILON = 0.01f;

		private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Invocation> invocations = new List<Invocation>();
		private static readonly List<Object> pendingDestroys = new List<Object>();
		private static readonly List<Touch> queuedTouches = new List<Touch>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		private static HashSet<(long, long)> overlaps = new HashSet<(long, long)>();
		private static int frame;
		internal static int pendingLevel = -1;
		internal static readonly List<string> guiTexts = new List<string>();

		/// <summary>Raised after a scene's set-up has run.</summary>
		public static event Action<int> SceneLoaded;

		/// <summary>Every exception a script threw; the loop goes on after one, as Unity's does.</summary>
		public static readonly List<string> Errors = new List<string>();

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
		public static IList<string> GuiTexts { get { return guiTexts.AsReadOnly(); } }

		private class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float next;
			public float rate;
		}

		public static void RegisterScene(int index, Action setUp) { scenes[index] = setUp; }

		/// <summary>Destroys every object that DontDestroyOnLoad does not keep, then runs the scene's set-up.</summary>
		public static void LoadScene(int index) {
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null && !go.kept) {
					destroyNow(go);
				}
			}
			Application.loadedLevel = index;
			if (scenes.TryGetValue(index, out Action setUp)) {
				setUp();
			}
			SceneLoaded?.Invoke(index);
		}

		/// <summary>Destroys every object, kept ones too, and clears the loop's state.</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) {
				destroyNow(go);
			}
			coroutines.Clear();
			invocations.Clear();
			pendingDestroys.Clear();
			queuedTouches.Clear();
			overlaps.Clear();
			guiTexts.Clear();
			Errors.Clear();
			Input.current = new Touch[0];
			pendingLevel = -1;
			Time.timeScale = 1f;
		}

		public static void Touch(Vector2 screenPixels, TouchPhase phase) {
			queuedTouches.Add(new Touch { position = screenPixels, phase = phase });
		}

		/// <summary>Runs frames of 1/30 s until the given seconds have passed.</summary>
		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds * 30f); i++) {
				Step(1f / 30f);
			}
		}

		public static void Step(float dt) {
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.current = queuedTouches.ToArray();
			queuedTouches.Clear();

			for (int i = 0; i < behaviours.Count; i++) {
				MonoBehaviour b = behaviours[i];
				if (!b.started && b.awoken && isLive(b)) {
					b.started = true;
					call(b, "Start");
				}
			}
			List<BoxCollider2D> boxes = colliders();
			// Physics runs once per frame with Time.deltaTime and FixedUpdate is never called,
			// whereas Unity steps 2D physics on its fixed time step and calls FixedUpdate before
			// each step.
			physics(boxes);
			mouseOver(boxes);
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.started && isLive(b)) {
					call(b, "Update");
				}
			}
			runCoroutines(false);
			runInvocations();
			guiTexts.Clear();
			// OnGUI is called once per frame here, while Unity calls it once for each GUI event,
			// layout and repaint included, so it may run several times in a frame.
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.started && isLive(b)) {
					call(b, "OnGUI");
				}
			}
			runCoroutines(true);
			foreach (Object obj in pendingDestroys.ToArray()) {
				destroyNow(obj);
			}
			pendingDestroys.Clear();
			Input.current = new Touch[0];
			if (pendingLevel >= 0) {
				LoadScene(pendingLevel);
			}
		}

		private static bool isLive(MonoBehaviour b) {
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void AddObject(GameObject go) { objects.Add(go); }

		internal static void AddComponent(Component component) {
			if (component is MonoBehaviour b) {
				behaviours.Add(b);
			}
		}

		/// <summary>Awake for each behaviour of an active object (children after their parent) that has not had it.</summary>
		internal static void AwakeTree(GameObject go) {
			if (go.template || !go.activeInHierarchy) {
				return;
			}
			foreach (Component component in go.components.ToArray()) {
				if (component is MonoBehaviour b && !b.awoken && !b.destroyed) {
					b.awoken = true;
					call(b, "Awake");
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				AwakeTree(child.gameObject);
			}
		}

		internal static void QueueDestroy(Object obj) {
			if (obj != null && !pendingDestroys.Contains(obj)) {
				pendingDestroys.Add(obj);
			}
		}

		private static void destroyNow(Object obj) {
			if (obj == null) {
				return;
			}
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) {
					destroyNow(child.gameObject);
				}
				go.transform.SetParent(null, false);
				Send(go, "OnDestroy", null);
				foreach (Component component in go.components) {
					component.destroyed = true;
				}
				objects.Remove(go);
				behaviours.RemoveAll(b => b.gameObject == go);
			} else if (obj is Component component) {
				component.gameObject.components.Remove(component);
				if (component is MonoBehaviour b) {
					call(b, "OnDestroy");
					behaviours.Remove(b);
				}
			}
			obj.destroyed = true;
		}

		/// <summary>Copies an object with its child tree and its components' fields; the copy is named NAME(Clone).</summary>
		internal static Object Clone(Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = cloneTree(source, copies);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component from && !(from is Transform)) {
					copyFields(from, (Component)pair.Value, copies);
				}
			}
			AwakeTree(copy);
			return original is GameObject ? copy : copies[original];
		}

		private static GameObject cloneTree(GameObject source, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			copies[source] = copy;
			foreach (Component component in source.components) {
				Component added = component is Transform ? copy.transform : copy.AddComponentRaw(component.GetType());
				copies[component] = added;
			}
			// Rotation is not copied, unlike Unity, where the clone gets the source's rotation.
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Transform child in source.transform.children) {
				cloneTree(child.gameObject, copies).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		/// <summary>Engine components copy their state; game scripts their public fields, as Unity serializes them.</summary>
		private static void copyFields(Component from, Component to, Dictionary<Object, Object> copies) {
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType) {
				bool engineType = type.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// [SerializeField] is not read, so a private field of a game script is never
					// copied, while Unity's Instantiate copies it.
					if (field.IsNotSerialized || field.IsInitOnly || (!engineType && !field.IsPublic)) {
						continue;
					}
					field.SetValue(to, copyValue(field.GetValue(from), copies));
				}
			}
		}

		private static object copyValue(object value, Dictionary<Object, Object> copies) {
			if (value is Object obj && copies.TryGetValue(obj, out Object copy)) {
				return copy;
			}
			// Only arrays get their own copy, so a List or another object held in a field is
			// shared by the original and the clone, whereas Unity's Instantiate gives the clone
			// its own List and nested serializable objects.
			if (value is Array array) {
				Array result = (Array)array.Clone();
				for (int i = 0; i < result.Length; i++) {
					result.SetValue(copyValue(result.GetValue(i), copies), i);
				}
				return result;
			}
			return value;
		}

		/// <summary>Calls a method by name on every behaviour of the object; private ones too.</summary>
		internal static void Send(GameObject go, string methodName, object argument) {
			foreach (Component component in go.components.ToArray()) {
				if (component is MonoBehaviour b && !b.destroyed) {
					call(b, methodName, argument == null ? new object[0] : new[] { argument });
				}
			}
		}

		private static void call(MonoBehaviour b, string methodName, params object[] arguments) {
			MethodInfo method = find(b.GetType(), methodName, arguments.Length);
			if (method == null) {
				return;
			}
			try {
				object result = method.Invoke(b, arguments);
				if (result is IEnumerator routine) {
					StartCoroutine(b, routine);
				}
			} catch (TargetInvocationException e) {
				report(b, methodName, e.InnerException);
			}
		}

		private static MethodInfo find(Type behaviourType, string methodName, int argumentCount) {
			(Type, string, int) key = (behaviourType, methodName, argumentCount);
			if (!methods.TryGetValue(key, out MethodInfo found)) {
				for (Type type = behaviourType; found == null && type != typeof(MonoBehaviour); type = type.BaseType) {
					foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (method.Name == methodName && method.GetParameters().Length == argumentCount) {
							found = method;
							break;
						}
					}
				}
				methods[key] = found;
			}
			return found;
		}

		private static void report(MonoBehaviour b, string where, Exception e) {
			string text = e.GetType().Name + " in " + b.GetType().Name + "." + where + ": " + e.Message;
			Errors.Add(text + "\n" + e.StackTrace);
			Console.WriteLine(text);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(coroutine);
			advance(coroutine, false);
			return coroutine;
		}

		private static void advance(Coroutine coroutine, bool atEndOfFrame) {
			try {
				if (!coroutine.routine.MoveNext()) {
					coroutine.done = true;
					return;
				}
			} catch (Exception e) {
				coroutine.done = true;
				report(coroutine.owner, "coroutine", e);
				return;
			}
			coroutine.waitingFor = coroutine.routine.Current;
			coroutine.yieldFrame = frame;
			coroutine.yieldedAtEndOfFrame = atEndOfFrame;
			if (coroutine.waitingFor is WaitForSeconds wait) {
				coroutine.resumeTime = Time.time + wait.seconds;
			}
		}

		/// <summary>null waits a frame, WaitForSeconds scaled time, WaitForEndOfFrame this frame's end, a Coroutine its end.</summary>
		private static void runCoroutines(bool endOfFrame) {
			foreach (Coroutine c in coroutines.ToArray()) {
				// Only a destroyed owner ends a coroutine here, so one keeps running after its
				// object is deactivated, which stops it in Unity.
				if (c.done || c.owner == null) {
					coroutines.Remove(c);
					continue;
				}
				bool ready;
				if (c.waitingFor is WaitForEndOfFrame) {
					ready = endOfFrame && !(c.yieldedAtEndOfFrame && c.yieldFrame == frame);
				} else if (endOfFrame || c.yieldFrame == frame) {
					ready = false;
				} else if (c.waitingFor is WaitForSeconds) {
					ready = Time.time >= c.resumeTime;
				} else if (c.waitingFor is Coroutine inner) {
					ready = inner.done || inner.owner == null;
				} else {
					ready = true;
				}
				if (ready) {
					advance(c, endOfFrame);
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) {
			invocations.Add(new Invocation { owner = owner, method = method, next = Time.time + time, rate = rate });
		}

		private static void runInvocations() {
			foreach (Invocation invocation in invocations.ToArray()) {
				if (invocation.owner == null) {
					invocations.Remove(invocation);
				} else if (Time.time >= invocation.next) {
					if (invocation.rate > 0f) {
						invocation.next += invocation.rate;
					} else {
						invocations.Remove(invocation);
					}
					call(invocation.owner, invocation.method);
				}
			}
		}

		private static List<BoxCollider2D> colliders() {
			List<BoxCollider2D> result = new List<BoxCollider2D>();
			foreach (GameObject go in objects) {
				BoxCollider2D box = go.GetComponent<BoxCollider2D>();
				if (box != null && box.enabled && go.activeInHierarchy) {
					result.Add(box);
				}
			}
			return result;
		}

		private static bool overlapSideways(Rect a, Rect b) {
			return Math.Min(a.x + a.width, b.x + b.width) - Math.Max(a.x, b.x) > EPSILON;
		}

		/// <summary>
		/// Falling bodies, lowest first, rest on the highest solid box below them that they overlap sideways;
		/// then OnTriggerEnter2D for each pair with a trigger that began to overlap.
		/// </summary>
		private static void physics(List<BoxCollider2D> boxes) {
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach (GameObject go in objects) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null && go.activeInHierarchy) {
					bodies.Add(body);
				}
			}
			bodies.Sort((a, b) => a.transform.position.y.CompareTo(b.transform.position.y));
			float dt = Time.deltaTime;
			// Bodies only fall straight down and stop on solid boxes, while Unity's Rigidbody2D
			// also moves sideways, rotates and is pushed by other colliders.
			foreach (Rigidbody2D body in bodies) {
				if (dt <= 0f) {
					break;
				}
				body.fallSpeed += GRAVITY * body.gravityScale * dt;
				float drop = body.fallSpeed * dt;
				BoxCollider2D own = body.GetComponent<BoxCollider2D>();
				if (own != null && !own.isTrigger) {
					Rect box = own.bounds;
					float support = float.NegativeInfinity;
					foreach (BoxCollider2D other in boxes) {
						Rect under = other.bounds;
						float top = under.y + under.height;
						if (other != own && !other.isTrigger && overlapSideways(box, under) && top <= box.y + EPSILON) {
							support = Math.Max(support, top);
						}
					}
					if (box.y + drop <= support) {
						drop = support - box.y;
						body.fallSpeed = 0f;
					}
				}
				Vector3 position = body.transform.position;
				position.y += drop;
				body.transform.position = position;
			}

			HashSet<(long, long)> now = new HashSet<(long, long)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes[i], b = boxes[j];
					// No Rigidbody2D is needed on either object, and only entry is reported, while
					// Unity sends trigger messages only when one of the two has a Rigidbody2D and
					// also sends OnTriggerStay2D and OnTriggerExit2D.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) {
						continue;
					}
					Rect ra = a.bounds, rb = b.bounds;
					if (overlapSideways(ra, rb) && Math.Min(ra.y + ra.height, rb.y + rb.height) - Math.Max(ra.y, rb.y) > EPSILON) {
						(long, long) key = (a.instanceId, b.instanceId);
						now.Add(key);
						if (!overlaps.Contains(key)) {
							Send(a.gameObject, "OnTriggerEnter2D", b);
							Send(b.gameObject, "OnTriggerEnter2D", a);
						}
					}
				}
			}
			overlaps = now;
		}

		/// <summary>A held touch over an object's 2D collider sends it OnMouseOver.</summary>
		private static void mouseOver(List<BoxCollider2D> boxes) {
			Camera camera = Camera.main;
			if (camera == null) {
				return;
			}
			foreach (Touch touch in Input.current) {
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					continue;
				}
				Vector3 point = camera.ScreenToWorldPoint(touch.position);
				// Every box under the touch gets the message, while Unity sends OnMouseOver only
				// to the collider its raycast hits first.
				foreach (BoxCollider2D box in boxes) {
					Rect r = box.bounds;
					if (point.x >= r.x && point.x < r.x + r.width && point.y >= r.y && point.y < r.y + r.height) {
						box.gameObject.SendMessage("OnMouseOver");
					}
				}
			}
		}
	}
}
