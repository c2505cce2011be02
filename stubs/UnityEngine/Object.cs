// A stand-in for the game engine: GameObjects, their components and transforms, kept as plain
// data. The Host (Host.cs) runs their scripts frame by frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object {
		private string ownName;
		internal bool destroyed;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		// A destroyed object reads as null, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { Host.destroyQueue.Add(obj); }

		/// <summary>
		/// Only a GameObject is accepted here, so a component throws on the cast; Unity also takes
		/// a component and keeps its whole object.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) {
			((GameObject)obj).kept = true;
		}

		/// <summary>
		/// Only GameObjects can be cloned in this stub; Unity also clones a component, with its
		/// object, and returns the component's copy.
		/// </summary>
		public static Object Instantiate(Object original) {
			return Host.Instantiate((GameObject)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Host.Instantiate((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept, prefab;
		public bool active = true;

		public GameObject(string name) {
			this.name = name;
			Host.objects.Add(this);
			AddComponent(typeof(Transform));
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }

		/// <summary>
		/// Awake runs here even when the object is inactive, unlike Unity, which puts off a
		/// script's Awake until its object is first active.
		/// </summary>
		public Component AddComponent(System.Type type) {
			Component c = (Component)System.Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			// During a scene load the loader wakes every component once the scene is built.
			if (!Host.loading && !prefab) Host.Awake(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(System.Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponents(System.Type type) {
			return components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		}

		public Component[] GetComponentsInChildren(System.Type type) {
			List<Component> found = new List<Component>();
			if (active) {
				found.AddRange(GetComponents(type));
				foreach (Transform child in transform.children)
					found.AddRange(child.gameObject.GetComponentsInChildren(type));
			}
			return found.ToArray();
		}

		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		// By name, or by a path such as "/Root/Child" (a leading slash asks for a root object).
		public static GameObject Find(string path) {
			string[] parts = path.TrimStart('/').Split('/');
			foreach (GameObject go in Host.objects) {
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i > 0 && t.name == parts[i] && t.parent != null) {
					t = t.parent;
					i--;
				}
				if (go.active && i == 0 && t.name == parts[0] && (!path.StartsWith("/") || t.parent == null))
					return go;
			}
			return null;
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> map) {
			GameObject g = (GameObject)MemberwiseClone();
			g.kept = g.prefab = false;
			g.components = new List<Component>();
			map[this] = g;
			foreach (Component c in components) {
				Component k = (Component)c.MemberwiseCopy();
				k.go = g;
				k.awoken = k.started = false;
				g.components.Add(k);
				map[c] = k;
			}
			g.transform.children = new List<Transform>();
			g.transform.parentTf = parent;
			if (parent != null) parent.children.Add(g.transform);
			Host.objects.Add(g);
			foreach (Transform child in transform.children)
				child.gameObject.Copy(g.transform, map);
			return g;
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started;

		public override string name { get { return go.name; } set { go.name = value; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Animation animation { get { return go.animation; } }
		public Camera camera { get { return go.camera; } }
		public Rigidbody rigidbody { get { return (Rigidbody)go.GetComponent(typeof(Rigidbody)); } }
		public AudioSource audio { get { return go.audio; } }
		public GUIText guiText { get { return go.guiText; } }

		public Component GetComponent(System.Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component[] GetComponents(System.Type type) { return go.GetComponents(type); }
		public Component[] GetComponentsInChildren(System.Type type) { return go.GetComponentsInChildren(type); }

		internal object MemberwiseCopy() { return MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		// Runs the routine up to its first yield now, and on from there each frame.
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
	}

	public class Transform : Component {
		internal Transform parentTf;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// A new parent keeps the object where it is in the world.
		public Transform parent {
			get { return parentTf; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTf != null) parentTf.children.Remove(this);
				parentTf = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTf == null ? localPosition : parentTf.position + parentTf.rotation * localPosition; }
			set { localPosition = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * (value - parentTf.position); }
		}

		public Quaternion rotation {
			get { return parentTf == null ? localRotation : parentTf.rotation * localRotation; }
			set { localRotation = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
		}

		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
	}

	public class AddComponentMenu : System.Attribute {
		public AddComponentMenu(string menuName) {}
	}

	public class RequireComponent : System.Attribute {
		public RequireComponent(System.Type type) {}
	}
}
