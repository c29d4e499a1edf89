// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// coroutines and the script attributes. Objects live in the scene the host loads (Host.cs); the
// blank placeholders that stand in for the missing scene and prefabs are made in Placeholders.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		// Set at the end of the frame in which Destroy was called; from then on the object is == null.
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static void Destroy(Object obj) { Host.Destroy(obj); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Placeholders.Instantiate(original, position, rotation);
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform tr;
		internal bool self = true;
		// A blank object standing in for a part of the missing scene or prefabs.
		internal bool placeholder;
		// An asset (a loaded prefab): outside the scene, so it gets no messages and Find skips it.
		internal bool asset;
		internal string tag = "Untagged";

		public int layer { get; set; }

		internal GameObject(string name, bool placeholder, bool asset)
		{
			this.name = name;
			this.placeholder = placeholder;
			this.asset = asset;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			if (!asset) Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return self; } }
		internal bool activeInHierarchy { get { return self && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public ParticleSystem particleSystem { get { return (ParticleSystem)GetComponent(typeof(ParticleSystem)); } }

		public bool CompareTag(string tag) { return this.tag == tag; }

		internal Component Find(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		internal Component GetComponent(Type type)
		{
			Component c = Find(type);
			if (c == null && placeholder) c = Host.AddComponent(this, type);
			return c;
		}

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			List<Behaviour> before = was ? Host.ActiveBehaviours(this) : null;
			self = value;
			if (was && !activeInHierarchy)
				foreach (Behaviour b in before) Host.Disabled(b);
			else if (!was && activeInHierarchy)
				Host.Activated(this);
		}

		// Finds an active object by name, or by a path from a root object ("a/b/c"). Where the
		// path is missing, blank objects are made along it, as the missing scene would hold them.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			if (parts.Length == 1)
			{
				foreach (GameObject g in Host.objects)
					if (g.name == name && g.activeInHierarchy && !g.destroyed) return g;
				return new GameObject(name, true, false);
			}
			GameObject root = null;
			foreach (GameObject g in Host.objects)
				if (g.name == parts[0] && g.tr.parentT == null && g.activeInHierarchy && !g.destroyed) { root = g; break; }
			if (root == null) root = new GameObject(parts[0], true, false);
			Transform t = root.tr;
			for (int i = 1; i < parts.Length; i++)
			{
				Transform child = t.FindChild(parts[i]);
				if (child == null)
				{
					GameObject blank = new GameObject(parts[i], true, false);
					blank.tr.SetParent(t);
					child = blank.tr;
				}
				t = child;
			}
			return t.go;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		// Creation order: Awake order, update order, and which placeholders the scene already held.
		internal int serial;
		internal bool awoken;

		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public ParticleSystem particleSystem { get { return (ParticleSystem)GetComponent(typeof(ParticleSystem)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Light light { get { return (Light)GetComponent(typeof(Light)); } }

		public bool CompareTag(string tag) { return go.tag == tag; }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return (T)go.GetComponent(typeof(T)); }

		public Component GetComponentInChildren(Type type)
		{
			foreach (Component c in Collect(type, false)) return c;
			return go.placeholder ? Host.AddComponent(go, type) : null;
		}

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = Collect(type, includeInactive);
			if (found.Count == 0 && go.placeholder) found.Add(Host.AddComponent(go, type));
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
			return (Component[])typed;
		}

		List<Component> Collect(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(go.tr, type, includeInactive, found);
			return found;
		}

		static void Collect(Transform t, Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !t.go.activeInHierarchy) return;
			foreach (Component c in t.go.components)
				if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			foreach (Transform child in t.children) Collect(child, type, includeInactive, found);
		}

		// A copy of this component for a clone of its object; Placeholders.Instantiate fills in the rest.
		internal virtual Component CloneFor(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.go = owner;
			copy.destroyed = false;
			copy.awoken = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				bool wasActive = isEnabled && go != null && go.activeInHierarchy;
				isEnabled = value;
				if (wasActive && !value) Host.Disabled(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			coroutines.Add(c);
			Host.Step(this, c);
			return c;
		}

		internal override Component CloneFor(GameObject owner)
		{
			// A script is made anew, with its own initializers; its serialized fields are copied after.
			MonoBehaviour copy = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
			copy.go = owner;
			copy.enabled = enabled;
			return copy;
		}
	}

	public sealed class Coroutine
	{
		internal readonly IEnumerator routine;
		internal float resumeAt;

		internal Coroutine(IEnumerator routine) { this.routine = routine; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}
}
