// Stand-in for the engine's object model: objects, components, game objects and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool isNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if (isNull(a) || isNull(b)) {
				return isNull(a) && isNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Object o ? this == o : (other == null && destroyed);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original) {
			return Engine.instantiate(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// This stub ignores the rotation and passes on only the position, while Unity also
			// applies the rotation to the copy.
			return Engine.instantiate(original, position);
		}

		public static void Destroy(Object obj) {
			Engine.destroyLater(obj);
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject gameObject = obj as GameObject ?? (obj as Component)?.gameObject;
			if (gameObject != null) {
				gameObject.transform.root.gameObject.keep = true;
			}
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() where T : class {
			return owner.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.startCoroutine(this, routine);
		}

		/// <summary>
		/// The string forms return nothing in this stub, while Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine(string methodName) {
			StartCoroutine(methodName, null);
		}

		public void StartCoroutine(string methodName, object value) {
			MethodInfo method = Engine.findMethod(GetType(), methodName);
			object[] arguments = method.GetParameters().Length == 1 ? new object[] { value } : null;
			if (method.Invoke(this, arguments) is IEnumerator routine) {
				StartCoroutine(routine);
			}
		}

		public void Invoke(string methodName, float time) {
			Engine.addTimer(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.addTimer(this, methodName, time, repeatRate);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool live;
		internal bool keep;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			addComponent(typeof(Transform));
			Engine.register(this);
		}

		public Transform transform { get { return (Transform) components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>() where T : class {
			foreach (Component component in components) {
				if (component is T found && !component.destroyed) {
					return found;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : class {
			List<T> found = new List<T>();
			foreach (Component component in components) {
				if (component is T match && !component.destroyed) {
					found.Add(match);
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component {
			return (T) AddComponent(typeof(T));
		}

		/// <summary>
		/// Finds the component type by its name in the loaded assemblies.
		/// </summary>
		public Component AddComponent(string className) {
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				Type type = assembly.GetType(className);
				if (type != null && typeof(Component).IsAssignableFrom(type)) {
					return AddComponent(type);
				}
			}
			Debug.Log("AddComponent: no component named " + className);
			return null;
		}

		public Component AddComponent(Type type) {
			Component component = addComponent(type);
			if (component is MonoBehaviour behaviour && live && activeInHierarchy && !Engine.building) {
				Engine.activate(behaviour);
			}
			return component;
		}

		internal Component addComponent(Type type) {
			Component component = (Component) Activator.CreateInstance(type);
			component.owner = this;
			components.Add(component);
			return component;
		}

		public void SetActive(bool value) {
			if (value == active) {
				return;
			}
			if (!value) {
				Engine.sendDisable(this);
			}
			active = value;
			if (value && live && activeInHierarchy && !Engine.building) {
				Engine.activateTree(this);
			}
		}
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation = Quaternion.identity;

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 lossyScale {
			get {
				if (parentTransform == null) {
					return localScale;
				}
				Vector3 parentScale = parentTransform.lossyScale;
				return new Vector3(parentScale.x * localScale.x, parentScale.y * localScale.y, parentScale.z * localScale.z);
			}
		}

		/// <summary>
		/// A child sits at its parent's position plus the parent's scale times its local position.
		/// </summary>
		public Vector3 position {
			// Neither the getter nor the setter uses rotation, unlike Unity, where a parent's
			// rotation also turns the child's offset.
			get {
				if (parentTransform == null) {
					return localPosition;
				}
				Vector3 origin = parentTransform.position;
				Vector3 scale = parentTransform.lossyScale;
				return new Vector3(origin.x + scale.x * localPosition.x, origin.y + scale.y * localPosition.y, origin.z + scale.z * localPosition.z);
			}
			set {
				if (parentTransform == null) {
					localPosition = value;
					return;
				}
				Vector3 origin = parentTransform.position;
				Vector3 scale = parentTransform.lossyScale;
				localPosition = new Vector3(solve(value.x, origin.x, scale.x, localPosition.x),
					solve(value.y, origin.y, scale.y, localPosition.y), solve(value.z, origin.z, scale.z, localPosition.z));
			}
		}

		static float solve(float world, float origin, float scale, float current) {
			return scale == 0f ? current : (world - origin) / scale;
		}

		/// <summary>
		/// Setting the parent keeps the world position, as the engine does.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		/// <summary>
		/// Only direct children whose name matches exactly are found here, while Unity also reads a
		/// name containing slashes as a path.
		/// </summary>
		public Transform FindChild(string childName) {
			foreach (Transform child in children) {
				if (child.name == childName && !child.destroyed) {
					return child;
				}
			}
			return null;
		}

		public IEnumerator GetEnumerator() {
			return new List<Transform>(children).GetEnumerator();
		}
	}
}
