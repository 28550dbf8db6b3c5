// Stand-in for the engine's player loop: scenes, messages to scripts, frames on a simulated clock,
// coroutines, timed invokes and deferred destruction. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// Seconds of simulated time a frame.
		/// </summary>
		public const float frameTime = 0.02f;

		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;

		public static bool building { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static Action<string> log = Console.WriteLine;

		internal class Routine {
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object waitingFor;
			public float resumeAt;
			public int steppedAt;
		}

		class Timer {
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float repeat;
		}

		public static void registerScene(string sceneName, Action builder) {
			builders[sceneName] = builder;
		}

		public static void requestLoad(string sceneName) {
			pendingScene = sceneName;
		}

		/// <summary>
		/// Destroys every object not kept across loads, runs the scene's builder, then wakes its objects.
		/// </summary>
		public static void loadScene(string sceneName) {
			if (!builders.TryGetValue(sceneName, out Action builder)) {
				Debug.Log("Scene '" + sceneName + "' is missing: no builder for it");
				return;
			}
			foreach (GameObject gameObject in objects.ToArray()) {
				if (!gameObject.transform.root.gameObject.keep) {
					remove(gameObject);
				}
			}
			GUI.beginFrame();
			building = true;
			int first = objects.Count;
			builder();
			building = false;
			List<GameObject> built = objects.GetRange(first, objects.Count - first);
			foreach (GameObject gameObject in built) {
				if (gameObject.live && gameObject.activeInHierarchy) {
					activateComponents(gameObject);
				}
			}
			// Sounds that play on awake start once every script has woken, so their volume is set.
			foreach (GameObject gameObject in built) {
				AudioSource source = gameObject.GetComponent<AudioSource>();
				if (source != null && source.playOnAwake && gameObject.activeInHierarchy && !destroyQueue.Contains(gameObject)) {
					source.Play();
				}
			}
			runStarts();
		}

		/// <summary>
		/// A new run: every object goes, kept ones too, with what waits on them, and the preferences
		/// are read again.
		/// </summary>
		public static void reset() {
			foreach (GameObject gameObject in objects.ToArray()) {
				remove(gameObject);
			}
			pendingStart.Clear();
			routines.Clear();
			timers.Clear();
			destroyQueue.Clear();
			pendingScene = null;
			PlayerPrefs.reload();
		}

		/// <summary>
		/// Makes a host-built object tree an asset: it is never live and gets no messages.
		/// </summary>
		public static GameObject makeAsset(GameObject gameObject) {
			gameObject.live = false;
			objects.Remove(gameObject);
			foreach (Transform child in gameObject.transform) {
				makeAsset(child.gameObject);
			}
			return gameObject;
		}

		internal static void register(GameObject gameObject) {
			gameObject.live = true;
			objects.Add(gameObject);
		}

		public static void frame() {
			// Every frame advances the clock by exactly this much, however much real time passes,
			// unlike Unity, where a frame's length follows the real clock.
			time += frameTime;
			frameCount++;
			runStarts();
			sendToAll("Update");
			runTimers();
			runRoutines();
			sendToAll("LateUpdate");
			GUI.beginFrame();
			// OnGUI is sent once a frame here; Unity calls it at least twice a frame, for layout
			// and for repaint, and again for input events.
			sendToAll("OnGUI");
			Input.endFrame();
			foreach (Object obj in destroyQueue.ToArray()) {
				if (obj is GameObject gameObject) {
					remove(gameObject);
				} else if (obj is Component component && !component.destroyed) {
					if (component is MonoBehaviour behaviour && isActive(behaviour)) {
						send(behaviour, "OnDisable");
					}
					component.destroyed = true;
					component.gameObject.components.Remove(component);
				}
			}
			destroyQueue.Clear();
			if (pendingScene != null) {
				string sceneName = pendingScene;
				pendingScene = null;
				loadScene(sceneName);
			}
		}

		static void runStarts() {
			bool ran = true;
			while (ran) {
				ran = false;
				foreach (MonoBehaviour behaviour in pendingStart.ToArray()) {
					if (behaviour.destroyed) {
						pendingStart.Remove(behaviour);
					} else if (isActive(behaviour)) {
						pendingStart.Remove(behaviour);
						behaviour.started = true;
						send(behaviour, "Start");
						ran = true;
					}
				}
			}
		}

		static void sendToAll(string message) {
			foreach (GameObject gameObject in objects.ToArray()) {
				if (!gameObject.destroyed && gameObject.activeInHierarchy) {
					foreach (Component component in gameObject.components.ToArray()) {
						if (component is MonoBehaviour behaviour && behaviour.started && behaviour.enabled && !behaviour.destroyed) {
							send(behaviour, message);
						}
					}
				}
			}
		}

		static bool isActive(MonoBehaviour behaviour) {
			GameObject gameObject = behaviour.gameObject;
			return behaviour.enabled && gameObject.live && !gameObject.destroyed && gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Finds a method by name on the type or its bases, public or not, as the engine's messages do.
		/// </summary>
		public static MethodInfo findMethod(Type type, string methodName) {
			if (methods.TryGetValue((type, methodName), out MethodInfo found)) {
				return found;
			}
			for (Type current = type; current != null && found == null; current = current.BaseType) {
				foreach (MethodInfo method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (method.Name == methodName && method.GetParameters().Length <= 1) {
						found = method;
						break;
					}
				}
			}
			methods[(type, methodName)] = found;
			return found;
		}

		/// <summary>
		/// Calls the named message on the component when it has one; an exception is logged, as the
		/// engine does, and the frame goes on.
		/// </summary>
		public static void send(Component component, string message) {
			MethodInfo method = findMethod(component.GetType(), message);
			if (method == null || method.GetParameters().Length != 0) {
				return;
			}
			try {
				method.Invoke(component, null);
			} catch (TargetInvocationException exception) {
				Debug.Log("Exception in " + component.GetType().Name + "." + message + ": " + exception.InnerException);
			}
		}

		internal static void activate(MonoBehaviour behaviour) {
			if (!behaviour.awoken) {
				behaviour.awoken = true;
				send(behaviour, "Awake");
			}
			if (behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy) {
				send(behaviour, "OnEnable");
				if (!behaviour.started && !pendingStart.Contains(behaviour)) {
					pendingStart.Add(behaviour);
				}
			}
		}

		static void activateComponents(GameObject gameObject) {
			foreach (Component component in gameObject.components.ToArray()) {
				if (component is MonoBehaviour behaviour && gameObject.activeInHierarchy) {
					activate(behaviour);
				} else if (component is ParticleSystem particles) {
					particles.bornAt = time;
				}
			}
		}

		internal static void activateTree(GameObject gameObject) {
			if (!gameObject.active) {
				return;
			}
			activateComponents(gameObject);
			foreach (Transform child in gameObject.transform) {
				activateTree(child.gameObject);
			}
		}

		internal static void sendDisable(GameObject gameObject) {
			if (!gameObject.live || !gameObject.activeInHierarchy) {
				return;
			}
			foreach (Component component in gameObject.components.ToArray()) {
				if (component is MonoBehaviour behaviour && behaviour.enabled && behaviour.awoken) {
					send(behaviour, "OnDisable");
				}
			}
			foreach (Transform child in gameObject.transform) {
				sendDisable(child.gameObject);
			}
		}

		static void remove(GameObject gameObject) {
			if (gameObject.destroyed) {
				return;
			}
			// Scripts get OnDisable here but never OnDestroy, unlike Unity, which sends OnDestroy
			// to each awoken script of a destroyed object.
			sendDisable(gameObject);
			markDestroyed(gameObject);
			gameObject.transform.parent?.children.Remove(gameObject.transform);
		}

		static void markDestroyed(GameObject gameObject) {
			gameObject.destroyed = true;
			objects.Remove(gameObject);
			foreach (Component component in gameObject.components) {
				component.destroyed = true;
			}
			foreach (Transform child in gameObject.transform.children) {
				markDestroyed(child.gameObject);
			}
		}

		internal static void destroyLater(Object obj) {
			if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj)) {
				destroyQueue.Add(obj);
			}
		}

		/// <summary>
		/// Copies the object with its children and each component's public fields (all fields of the
		/// engine's own components), points references inside the copied tree at the copies, and makes
		/// the copy live.
		/// </summary>
		internal static Object instantiate(Object original, Vector3? position) {
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy = copyTree(source, copies);
			building = wasBuilding;
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Value is Component component) {
					copyFields((Component) pair.Key, component, copies);
				}
			}
			if (position.HasValue) {
				copy.transform.position = position.Value;
			}
			if (!building) {
				activateTree(copy);
			}
			return original is GameObject ? copy : copies[original];
		}

		static GameObject copyTree(GameObject source, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(source.name);
			copy.active = source.active;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			for (int index = 1; index < source.components.Count; index++) {
				copies[source.components[index]] = copy.addComponent(source.components[index].GetType());
			}
			foreach (Transform child in source.transform) {
				GameObject childCopy = copyTree(child.gameObject, copies);
				childCopy.transform.parent = copy.transform;
			}
			return copy;
		}

		static void copyFields(Component source, Component target, Dictionary<Object, Object> copies) {
			Assembly engineAssembly = typeof(Engine).Assembly;
			for (Type type = source.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType) {
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
				if (type.Assembly == engineAssembly) {
					flags |= BindingFlags.NonPublic;
				}
				foreach (FieldInfo field in type.GetFields(flags)) {
					if (field.IsInitOnly) {
						continue;
					}
					object value = field.GetValue(source);
					// Other reference values, lists and arrays too, end up shared by the source
					// and the copy; Unity's Instantiate gives the copy its own serialized lists
					// and also copies private fields marked SerializeField, which this stub skips
					// on scripts.
					if (value is Object reference && copies.TryGetValue(reference, out Object mapped)) {
						value = mapped;
					}
					field.SetValue(target, value);
				}
			}
			if (source is Behaviour behaviour) {
				((Behaviour) target).enabled = behaviour.enabled;
			}
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Routine running = new Routine { owner = owner };
			running.stack.Push(routine);
			if (step(running)) {
				routines.Add(running);
			}
			return new Coroutine { routine = running };
		}

		/// <summary>
		/// Runs the routine to its next yield; false when it has ended.
		/// </summary>
		static bool step(Routine routine) {
			routine.steppedAt = frameCount;
			while (routine.stack.Count > 0) {
				IEnumerator current = routine.stack.Peek();
				bool more;
				try {
					more = current.MoveNext();
				} catch (Exception exception) {
					Debug.Log("Exception in coroutine of " + routine.owner.GetType().Name + ": " + exception);
					return false;
				}
				if (!more) {
					routine.stack.Pop();
					continue;
				}
				object yielded = current.Current;
				if (yielded is IEnumerator nested) {
					routine.stack.Push(nested);
					continue;
				}
				routine.waitingFor = yielded;
				if (yielded is WaitForSeconds wait) {
					routine.resumeAt = time + wait.seconds;
				}
				return true;
			}
			return false;
		}

		static void runRoutines() {
			foreach (Routine routine in routines.ToArray()) {
				if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy) {
					routines.Remove(routine);
					continue;
				}
				// The simulated clock waits for a web request: the request gets real time to finish.
				if (routine.waitingFor is WWW request) {
					request.waitForResponse();
				}
				bool ready = routine.waitingFor is WaitForSeconds ? time >= routine.resumeAt - 0.0001f
					: routine.steppedAt < frameCount && (!(routine.waitingFor is WWW) || ((WWW) routine.waitingFor).isDone)
					&& !(routine.waitingFor is Coroutine started && routines.Contains(started.routine));
				if (ready && !step(routine)) {
					routines.Remove(routine);
				}
			}
		}

		internal static void addTimer(MonoBehaviour owner, string methodName, float delay, float repeat) {
			timers.Add(new Timer { owner = owner, method = methodName, due = time + delay, repeat = repeat });
		}

		static void runTimers() {
			foreach (Timer timer in timers.ToArray()) {
				while (timers.Contains(timer) && time >= timer.due - 0.0001f) {
					if (timer.owner.destroyed) {
						timers.Remove(timer);
						break;
					}
					if (timer.repeat > 0f) {
						timer.due += timer.repeat;
					} else {
						timers.Remove(timer);
					}
					send(timer.owner, timer.method);
				}
			}
		}

	}
}
