// Stand-in for the Unity engine's objects and components: game objects, the transform hierarchy,
// MonoBehaviour, Rigidbody, Collider, Renderer, Camera and AudioSource. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>Clones the object with its children and components, copies their fields and points
		/// references to the original's own parts at the clone's parts; Awake runs right after.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = ((GameObject)original).Clone(map);
			foreach (object part in map.Values) {
				for (System.Type t = part.GetType(); part is Component && t != typeof(object); t = t.BaseType) {
					foreach (var f in t.GetFields(Engine.Members | System.Reflection.BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(part);
						if (v != null && map.TryGetValue(v, out object mapped))
							f.SetValue(part, mapped);
					}
				}
			}
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (object part in map.Values)
				if (part is GameObject g)
					Engine.objects.Add(g);
			foreach (object part in map.Values)
				if (part is GameObject g)
					Engine.Send(g, "Awake");
			return clone;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) { Engine.dying.Add((GameObject)o); }
		public static void DestroyImmediate(Object o) { Engine.Remove(o as GameObject); }
		public static void DontDestroyOnLoad(Object o) { (o as GameObject ?? ((Component)o).gameObject).kept = true; }
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;

		/// <summary>A new object is part of the scene, as in Unity.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public void SetActive(bool value) { activeSelf = value; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Only active objects of the scene are found.</summary>
		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray(); }

		internal GameObject Clone(Dictionary<object, object> map)
		{
			var c = (GameObject)MemberwiseClone();
			map[this] = c;
			c.components = new List<Component>();
			foreach (Component k in components) {
				Component copy = k.Copy();
				map[k] = copy;
				c.components.Add(copy);
			}
			c.transform = (Transform)map[transform];
			c.transform.children = new List<Transform>();
			foreach (Transform child in transform.children)
				c.transform.children.Add(child.gameObject.Clone(map).transform);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	/// <summary>Position and rotation in the world go through the parent chain; scale stays local.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
	}

	/// <summary>Mass 1; moved by Physics.Step.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		internal Vector3 force;
		internal HashSet<Collider> inside = new HashSet<Collider>();
		bool kinematic;

		/// <summary>Making a body kinematic clears its velocity.</summary>
		public bool isKinematic {
			get { return kinematic; }
			set { kinematic = value; if (value) velocity = Vector3.zero; }
		}

		/// <summary>Unity's default force mode: force * 0.02 s is added to the velocity at the next step.</summary>
		public void AddForce(float x, float y, float z) { force = force + new Vector3(x, y, z); }
		public void WakeUp() { }
	}

	/// <summary>A sphere of the given radius.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Camera : Component
	{
		public static Camera main { get { GameObject[] found = GameObject.FindGameObjectsWithTag("MainCamera"); return found.Length == 0 ? null : found[0].GetComponent<Camera>(); } }
	}

	/// <summary>No sound is made.</summary>
	public class AudioSource : Component
	{
		public float pitch = 1;
		public float volume = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
