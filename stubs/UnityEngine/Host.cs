// Stand-in for the engine's player loop: the host side that loads the scene and steps frames.
// Not a Unity name; the example program and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// Where the engine's own lines (text, music, sound, services) go.
		public static TextWriter Out = Console.Out;
		// The PlayerPrefs file; null keeps them in memory only.
		public static string PrefsFile;
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
		// One frame's step, in seconds.
		public const float Step30 = 1f / 30f;

		internal static float DeltaTime = Step30;
		internal static bool quitRequested;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static int nextSerial;
		static bool loading;
		static List<Component> pendingAwake = new List<Component>();
		static List<Action> nextFrame = new List<Action>();
		static List<Object> toDestroy = new List<Object>();
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		static float time;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// The finger of the host's touch: put down, moved and lifted between frames.
		static Touch finger;
		static bool fingerOn, fingerLifted;
		static int fingers;

		public static bool QuitRequested { get { return quitRequested; } }

		public static void Print(string line) { Out.WriteLine(line); Out.Flush(); }

		// Runs the action at the start of the next frame, as a plug-in's callback would arrive.
		public static void NextFrame(Action action) { nextFrame.Add(action); }

		// Builds the scene: components added while loading get their blank placeholders, and Awake
		// once the load is built, in the order they were made.
		public static void Load(Action build)
		{
			loading = true;
			try { build(); }
			finally { loading = false; }
			List<Component> awake = pendingAwake;
			pendingAwake = new List<Component>();
			foreach (Component c in awake)
				if (!c.destroyed && c.go.activeInHierarchy) Awake(c);
		}

		// A new, empty object in the scene.
		public static GameObject NewObject(string name) { return new GameObject(name, false, false); }

		// A new blank placeholder object in the scene, as the missing scene would hold one.
		public static GameObject NewPlaceholder(string name) { return new GameObject(name, true, false); }

		public static T AddComponent<T>(GameObject go) where T : Component { return (T)AddComponent(go, typeof(T)); }

		// Any object of that name, active or not (without making one).
		public static GameObject FindObject(string name)
		{
			foreach (GameObject g in objects)
				if (g.name == name && !g.destroyed) return g;
			return null;
		}

		// What a player can see: the object is active and its renderer, if it has one, is on.
		public static bool OnScreen(GameObject g)
		{
			Renderer r = (Renderer)g.Find(typeof(Renderer));
			return g.activeInHierarchy && !g.destroyed && (r == null || r.enabled);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform) || type == typeof(Component)) return go.tr;
			if (type == typeof(Renderer)) type = typeof(MeshRenderer);
			else if (type == typeof(Collider)) type = typeof(BoxCollider);
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.Find(r.type) == null) AddComponent(go, r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			Register(c);
			if (loading || go.placeholder) Placeholders.Fill(c);
			if (go.asset) return c;
			if (loading) pendingAwake.Add(c);
			else if (go.activeInHierarchy) Awake(c);
			return c;
		}

		internal static void Register(Component c)
		{
			c.serial = nextSerial++;
			c.go.components.Add(c);
			if (!c.go.asset) components.Add(c);
		}

		internal static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			if (c is MonoBehaviour) Send((MonoBehaviour)c, "Awake");
		}

		// Behaviours in the hierarchy that are enabled and running now.
		internal static List<Behaviour> ActiveBehaviours(GameObject g)
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (Component c in Each(g))
				if (c is Behaviour && ((Behaviour)c).enabled && c.awoken && c.go.activeInHierarchy) list.Add((Behaviour)c);
			return list;
		}

		static IEnumerable<Component> Each(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) yield return c;
			foreach (Transform child in g.tr.children.ToArray())
				foreach (Component c in Each(child.go)) yield return c;
		}

		// An object became active: components not yet awoken get Awake.
		internal static void Activated(GameObject g)
		{
			foreach (Component c in Each(g))
				if (!c.destroyed && c.go.activeInHierarchy) Awake(c);
		}

		// A behaviour was disabled or its object deactivated.
		internal static void Disabled(Behaviour b)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null || !m.awoken) return;
			if (!m.go.activeInHierarchy) m.coroutines.Clear();
			Send(m, "OnDisable");
		}

		internal static void Destroy(Object o)
		{
			if ((object)o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (Component c in components.ToArray())
				if (c is Collider && ((Collider)c).Live) yield return (Collider)c;
		}

		// One frame: callbacks, Start, FixedUpdate, Update, animation, coroutines, triggers,
		// visibility, destroys.
		public static void Step()
		{
			time += DeltaTime;
			List<Action> callbacks = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action a in callbacks)
			{
				try { a(); }
				catch (Exception e) { Report(e, "plug-in", "callback"); }
			}

			Input.current.Clear();
			if (fingerOn) Input.current.Add(finger);

			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour m in scripts)
				if (Running(m) && !m.started)
				{
					m.started = true;
					Send(m, "Start");
				}
			foreach (MonoBehaviour m in scripts)
				if (Running(m) && m.started) Send(m, "FixedUpdate");
			foreach (Component c in components.ToArray())
				if (c is Rigidbody && !c.destroyed) ((Rigidbody)c).Move(DeltaTime);
			foreach (MonoBehaviour m in scripts)
				if (Running(m) && m.started) Send(m, "Update");
			foreach (Component c in components.ToArray())
				if (c is Animation && ((Animation)c).enabled && !c.destroyed && c.go.activeInHierarchy) ((Animation)c).Advance(DeltaTime);
			foreach (MonoBehaviour m in Scripts())
				foreach (Coroutine co in m.coroutines.ToArray())
					if (time >= co.resumeAt && !m.destroyed && m.go.activeInHierarchy) Step(m, co);
			Triggers();
			Visibility();
			DestroyQueued();

			Input.keysDown.Clear();
			if (fingerLifted) { fingerOn = false; fingerLifted = false; }
			else if (fingerOn) finger.touchPhase = TouchPhase.Stationary;
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in components)
				if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Running(MonoBehaviour m) { return m.enabled && m.awoken && !m.destroyed && m.go.activeInHierarchy; }

		// Runs a coroutine on to its next yield.
		internal static void Step(MonoBehaviour m, Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e)
			{
				Report(e, m.GetType().Name, "coroutine");
				more = false;
			}
			if (!more) { m.coroutines.Remove(co); return; }
			WaitForSeconds w = co.routine.Current as WaitForSeconds;
			co.resumeAt = time + (w != null ? w.seconds : DeltaTime / 2);
		}

		static bool HasBody(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parentT)
				if (t.go.Find(typeof(Rigidbody)) != null) return true;
			return false;
		}

		static void Triggers()
		{
			List<Collider> all = new List<Collider>(Colliders());
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.go == b.go || !(a.isTrigger || b.isTrigger) || !(HasBody(a) || HasBody(b)) || !a.Overlaps(b)) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
					SendAll(a.go, message, b);
					SendAll(b.go, message, a);
				}
			foreach (KeyValuePair<Collider, Collider> pair in touching)
				if (!now.Contains(pair) && pair.Key.Live && pair.Value.Live)
				{
					SendAll(pair.Key.go, "OnTriggerExit", pair.Value);
					SendAll(pair.Value.go, "OnTriggerExit", pair.Key);
				}
			touching = now;
		}

		static void Visibility()
		{
			foreach (Component c in components.ToArray())
			{
				Renderer r = c as Renderer;
				if (r == null || r.destroyed) continue;
				bool visible = r.isVisible;
				if (visible == r.wasVisible) continue;
				r.wasVisible = visible;
				SendAll(r.go, visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}

		static void DestroyQueued()
		{
			List<Object> queue = toDestroy;
			toDestroy = new List<Object>();
			foreach (Object o in queue)
			{
				if (o.destroyed) continue;
				GameObject g = o as GameObject;
				Component c = o as Component;
				if (g != null)
				{
					foreach (Behaviour b in ActiveBehaviours(g)) Disabled(b);
					foreach (Component each in Each(g)) Gone(each);
					if (g.tr.parentT != null) g.tr.parentT.children.Remove(g.tr);
					MarkDestroyed(g);
				}
				else if (c != null && !(c is Transform))
				{
					if (c is Behaviour && ((Behaviour)c).enabled && c.go.activeInHierarchy) Disabled((Behaviour)c);
					Gone(c);
					c.go.components.Remove(c);
				}
				else o.destroyed = true;
			}
		}

		static void Gone(Component c)
		{
			if (c is MonoBehaviour && c.awoken) Send((MonoBehaviour)c, "OnDestroy");
			c.destroyed = true;
			components.Remove(c);
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			g.tr.destroyed = true;
			objects.Remove(g);
			foreach (Transform child in g.tr.children) MarkDestroyed(child.go);
		}

		// Puts the host's finger down: on an object (at its point on screen, and a ray from there
		// carries the object), or at a screen position.
		public static void TouchDown(GameObject target)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
			TouchDown(new Vector2(p.x, p.y));
			finger.target = target;
		}

		public static void TouchDown(Vector2 position)
		{
			finger = new Touch();
			finger.id = ++fingers;
			finger.pos = position;
			finger.touchPhase = TouchPhase.Began;
			fingerOn = true;
			fingerLifted = false;
		}

		public static void TouchMove(Vector2 delta)
		{
			if (!fingerOn) return;
			finger.pos = finger.pos + delta;
			finger.touchPhase = TouchPhase.Moved;
		}

		public static void TouchUp()
		{
			if (!fingerOn) return;
			finger.touchPhase = TouchPhase.Ended;
			fingerLifted = true;
		}

		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

		// The app goes to the background (true) or comes back (false).
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour m in Scripts())
				if (m.awoken && !m.destroyed) Send(m, "OnApplicationPause", paused);
		}

		// The app ends: scripts get OnApplicationQuit, and the engine writes the PlayerPrefs.
		public static void ApplicationQuit()
		{
			foreach (MonoBehaviour m in Scripts())
				if (m.awoken && !m.destroyed) Send(m, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		static void SendAll(GameObject g, string message, params object[] args)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && Running((MonoBehaviour)c)) Send((MonoBehaviour)c, message, args);
		}

		// Calls a script's message, if it has one. As in the engine, an exception is printed and
		// the frame goes on with the next script.
		static void Send(MonoBehaviour m, string message, params object[] args)
		{
			MethodInfo method = Method(m.GetType(), message, args.Length);
			if (method == null) return;
			try { method.Invoke(m, args); }
			catch (TargetInvocationException e) { Report(e.InnerException, m.GetType().Name, message); }
		}

		static void Report(Exception e, string script, string message)
		{
			Print("exception " + e.GetType().Name + ": " + e.Message + " (" + script + "." + message + ")");
			Console.Error.WriteLine(e);
		}

		static MethodInfo Method(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == parameters) { found = mi; break; }
			methods[key] = found;
			return found;
		}

		// Clears the scene, the loaded assets and the engine's state, for a test that loads another.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) MarkDestroyed(g);
			objects.Clear();
			components.Clear();
			pendingAwake.Clear();
			nextFrame.Clear();
			toDestroy.Clear();
			touching.Clear();
			fingerOn = false;
			quitRequested = false;
			Input.keysDown.Clear();
			PlayerPrefs.Reload();
			Resources.loaded.Clear();
		}
	}
}
