// Stand-in for Unity (UnityEngine), not the engine itself: only the members that the game's scripts
// call, behaving as shared/DESIGN.md says. This file: objects, the running scene, components and
// the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		public virtual string name { get; set; }

		// A deep copy of a GameObject, its children and components, put into the running scene.
		public static Object Instantiate(Object original) {
			// Only a GameObject can be cloned here; any other Object throws InvalidCastException,
			// whereas Unity also clones a component together with its GameObject.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame and destroys components too, this
		/// stub takes a GameObject and its children out of the scene at once and ignores any other
		/// Object. The object still works afterwards, and Scenes.Prefab relies on that.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject go) {
				go.transform.parent?.children.Remove(go.transform);
				go.Leave();
			}
		}
	}

	public class GameObject : Object {

		// The running scene: every object in it, children too, in the order they joined.
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";

		public GameObject() {
			name = "New Game Object";
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public Camera camera => GetComponent<Camera>();

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : Component =>
			GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag).ToArray();

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject { name = name, tag = tag };
			copy.transform.localPosition = transform.position;
			copy.transform.localScale = transform.lossyScale;
			copy.transform.parent = parent;
			foreach (Component component in components) {
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal void Leave() {
			scene.Remove(this);
			foreach (Transform child in transform.children) child.gameObject.Leave();
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();

		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	// No rotation: world position = parent's world position + parent's world scale x localPosition.
	public class Transform : Component {

		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get => parentTransform == null ? localPosition : Each(parentTransform.position, Each(parentTransform.lossyScale, localPosition, (s, l) => s * l), (p, o) => p + o);
			set => localPosition = parentTransform == null ? value : Each(Each(value, parentTransform.position, (v, p) => v - p), parentTransform.lossyScale, (d, s) => d / s);
		}

		internal Vector3 lossyScale => parentTransform == null ? localScale : Each(parentTransform.lossyScale, localScale, (p, l) => p * l);

		// Setting the parent keeps the world position and scale.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 worldPosition = position, worldScale = lossyScale;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				localScale = value == null ? worldScale : Each(worldScale, value.lossyScale, (w, p) => w / p);
				position = worldPosition;
			}
		}

		public Transform FindChild(string name) {
			Transform found = this;
			foreach (string part in name.Split('/')) found = found?.children.FirstOrDefault(c => c.name == part);
			return found;
		}

		public Transform GetChild(int index) => children[index];

		private static Vector3 Each(Vector3 a, Vector3 b, Func<float, float, float> f) => new Vector3(f(a.x, b.x), f(a.y, b.y), f(a.z, b.z));
	}
}
