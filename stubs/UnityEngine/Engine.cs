// Stand-in for the Unity engine's player loop, which can't run here: the host (example/, tests/)
// runs frames and the editor's gizmo pass with it; it calls the scripts as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the scene's objects and the loop's queues in static lists shared with Scene.cs: timed
	/// invokes, coroutines, delayed destroys and touching trigger pairs. Each Frame advances Time,
	/// then runs Start for newly enabled behaviours, Update, trigger entries, due invokes,
	/// coroutines whose wait has passed, due destroys, LateUpdate and OnGUI, in that order. It then
	/// ends the one-frame key and mouse presses. Scripts are reached by method name through
	/// reflection, so a message that a script has no method for is skipped.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		internal static readonly List<(MonoBehaviour behaviour, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static readonly List<(MonoBehaviour behaviour, IEnumerator routine, float at, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frame;

		/// <summary>Empties the scene and the loop's state, and sets the clock back to 0.</summary>
		public static void Reset()
		{
			objects.Clear(); awoken.Clear(); started.Clear(); invokes.Clear(); destroys.Clear(); routines.Clear(); touching.Clear();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Input.keysDown.Clear(); Input.keysHeld.Clear(); Input.mouseButtonsDown.Clear();
		}

		/// <summary>One frame of dt seconds, scaled by Time.timeScale.</summary>
		public static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			frame++;
			foreach (var b in Active<MonoBehaviour>())
				if (Alive(b) && b.enabled && started.Add(b))
					Call(b, "Start");
			// No FixedUpdate pass runs here, unlike Unity, which calls FixedUpdate at
			// Time.fixedDeltaTime steps.
			Each("Update");
			Triggers();
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(i);
				if (Alive(i.behaviour))
					Call(i.behaviour, i.method);
			}
			foreach (var r in routines.ToList())
				if (!Alive(r.behaviour))
					routines.Remove(r);
				else if (r.frame < frame && r.at <= Time.time)
				{
					routines.Remove(r);
					Step(r.behaviour, r.routine);
				}
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				Object.Destroy(d.obj);
			}
			Each("LateUpdate");
			Each("OnGUI");
			Input.keysDown.Clear();
			Input.mouseButtonsDown.Clear();
		}

		/// <summary>The editor's gizmo pass, seen from the given camera.</summary>
		public static void DrawGizmos(Camera camera)
		{
			Camera.current = camera;
			foreach (var b in Active<MonoBehaviour>())
				Call(b, "OnDrawGizmos");
			Camera.current = null;
		}

		/// <summary>The components of type T on active scene objects.</summary>
		internal static List<T> Active<T>() =>
			objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();

		static void Each(string method)
		{
			foreach (var b in Active<MonoBehaviour>())
				if (Alive(b) && b.enabled && started.Contains(b))
					Call(b, method);
		}

		internal static bool Alive(Component c) => c.gameObject.activeInHierarchy && c.gameObject.components.Contains(c);

		static void Triggers()
		{
			var colliders = Physics.Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Here any pair with a trigger whose centres are under 1 apart counts as
					// touching, with no Rigidbody needed, and only OnTriggerEnter is sent. Unity
					// needs a Rigidbody on one side and also sends OnTriggerStay and
					// OnTriggerExit.
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || (a.transform.position - b.transform.position).magnitude >= 1f)
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					if (Alive(a) && Alive(b))
						Send(a.gameObject, "OnTriggerEnter", b);
					if (Alive(a) && Alive(b))
						Send(b.gameObject, "OnTriggerEnter", a);
				}
			touching = now;
		}

		internal static void Wake(Component component)
		{
			if (!(component is MonoBehaviour b))
				return;
			if (awoken.Add(b))
				Call(b, "Awake");
			if (b.enabled)
				Call(b, "OnEnable");
		}

		internal static void Wake(GameObject go)
		{
			foreach (var c in go.components.ToList())
				Wake(c);
			foreach (var child in go.transform.children.ToList())
				if (child.gameObject.activeSelf)
					Wake(child.gameObject);
		}

		internal static bool Send(GameObject go, string method, object value)
		{
			bool received = false;
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				received |= Call(b, method, value);
			return received;
		}

		/// <summary>
		/// Calls a script's method by name, public or not, with the value as its first argument
		/// and defaults for any others. An IEnumerator result runs as a coroutine. An exception is
		/// written out and the caller goes on, as Unity does.
		/// </summary>
		internal static bool Call(Component c, string method, object value = null)
		{
			var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
			if (m == null)
				return false;
			var args = m.GetParameters().Select((p, i) => i == 0 && value != null ? value : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
			try
			{
				if (m.Invoke(c, args) is IEnumerator routine)
					((MonoBehaviour)c).StartCoroutine(routine);
			}
			catch (Exception e)
			{
				Console.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
			}
			return true;
		}

		internal static void Step(MonoBehaviour behaviour, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					routines.Add((behaviour, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), frame));
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}

		internal static void Remove(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (var child in go.transform.children)
				Remove(child.gameObject);
		}

		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var clone = Copy(original, null, position - original.transform.position, map);
			clone.name = original.name + "(Clone)";
			clone.transform.rotation = rotation;
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsDefined(typeof(NonSerializedAttribute))))
					{
						var v = f.GetValue(pair.Key);
						f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out var mapped) ? mapped : v);
					}
			if (clone.activeInHierarchy)
				Wake(clone);
			return clone;
		}

		static GameObject Copy(GameObject original, Transform parent, Vector3 offset, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.position = original.transform.position + offset;
			copy.transform.rotation = original.transform.rotation;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (var c in original.components.Skip(1))
				map[c] = copy.Attach(c.GetType());
			foreach (var child in original.transform.children)
				Copy(child.gameObject, copy.transform, offset, map);
			return copy;
		}
	}
}
