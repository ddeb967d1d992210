// A plain stand-in for the Unity engine, so that the game's scripts build and run here; it is not the engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed or missing object counts as gone, as in the engine.
		public static implicit operator bool (Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			bool aGone = !a, bGone = !b;
			if (aGone || bGone) {
				return aGone && bGone;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return other is Object o ? this == o : other == null && !this;
		}

		public override int GetHashCode () {
			return base.GetHashCode();
		}

		internal Object ShallowCopy () {
			return (Object)MemberwiseClone();
		}

		/// <summary>
		/// Puts an active copy of a GameObject, components and children, into the scene.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied in this stub, and any other original throws on the
			// cast. Unity also clones a component, together with its whole object.
			GameObject copy = ((GameObject)original).Copy(null);
			// The copy is always made active here, while Unity gives the copy the original's
			// active state.
			copy.active = true;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awaken(copy);
			return copy;
		}

		/// <summary>
		/// The components of a type on the scene's active objects.
		/// </summary>
		public static T[] FindObjectsOfType<T> () where T : Component {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents()).OfType<T>().ToArray();
		}

		public static void Destroy (Object obj) {
			Destroy(obj, 0);
		}

		public static void Destroy (Object obj, float seconds) {
			if (obj) {
				Engine.delayedDestroys.Add((obj, Time.time + seconds));
			}
		}

		public static void DestroyImmediate (Object obj) {
			if (!obj) {
				return;
			}
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToList()) {
					DestroyImmediate(child.gameObject);
				}
				go.transform.parent = null;
				foreach (Component c in go.GetComponents()) {
					c.destroyed = true;
				}
				Engine.objects.Remove(go);
			}
			else if (obj is Component component) {
				// A Transform is removed here like any other component. Unity refuses to destroy a
				// Transform.
				component.gameObject.components.Remove(component);
			}
			obj.destroyed = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool asset;
		public string tag = "Untagged";
		public int layer;
		public bool active = true;

		public GameObject (string name) {
			this.name = name;
			Add(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		internal bool inScene {
			get {
				Transform root = transform;
				while (root.parent is not null) {
					root = root.parent;
				}
				return !root.gameObject.asset && !destroyed;
			}
		}

		internal bool activeInHierarchy {
			get { return active && inScene && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal List<Component> GetComponents () {
			return components.ToList();
		}

		Component Add (Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// During play Awake runs at once; while a level is built it waits until the level is whole.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = (T)Add(new T());
			// Here, Awake also runs on an object that is in the scene but inactive. Unity holds
			// Awake back until the object becomes active.
			if (!Engine.building && inScene && c is MonoBehaviour) {
				Engine.Send(c, "Awake");
			}
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return (T)components.FirstOrDefault(c => c is T);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag) {
			return FindGameObjectWithTag(tag);
		}

		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			copy.active = active;
			foreach (Component c in components.Skip(1)) {
				Component clone = (Component)c.ShallowCopy();
				if (clone is Behaviour b) {
					b.started = false;
				}
				copy.Add(clone);
			}
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public bool active {
			get { return gameObject.active; }
			set { gameObject.active = value; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public Animation animation {
			get { return GetComponent<Animation>(); }
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set {
				Quaternion r = value.Normalized();
				localRotation = parentTransform is null ? r : Quaternion.Inverse(parentTransform.rotation) * r;
			}
		}

		/// <summary>
		/// Setting a parent keeps the world position and rotation; a parent that would make a loop is refused.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				for (Transform t = value; t is not null; t = t.parentTransform) {
					if (ReferenceEquals(t, this)) {
						return;
					}
				}
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform is not null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value is not null) {
					value.children.Add(this);
				}
				position = p;
				rotation = r;
			}
		}

		public Transform Find (string name) {
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}

		public Transform FindChild (string name) {
			return Find(name);
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		public int GetChildCount () {
			return children.Count;
		}

		public void Translate (Vector3 translation) {
			position += rotation * translation;
		}

		public void Rotate (Vector3 eulerAngles) {
			rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public void LookAt (Vector3 worldPosition) {
			Vector3 forward = worldPosition - position;
			if (forward.magnitude > 0) {
				rotation = Quaternion.LookRotation(forward);
			}
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}
	}
}
