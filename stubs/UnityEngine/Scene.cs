// Stand-in for the Unity engine (UnityEngine), which can't run here: the scene's objects and
// components. Engine.cs calls them as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// An object joins Engine.objects when it is constructed. AddComponent and SetActive wake
	/// scripts through Engine only once the object is active in the hierarchy, so components added
	/// to an inactive object wait until it activates. Destroy takes a component off its object, or
	/// takes an object and its children out of the scene. SendMessage and SendMessageUpwards
	/// deliver through Engine.Send.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a GameObject can be cloned here; any other Object fails the cast, unlike Unity,
			// which also instantiates components and assets.
			return Engine.Clone((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0)
		{
			// With no delay the object is removed at once, unlike Unity, which defers the
			// destruction until the end of the current frame.
			if (t > 0)
				Engine.destroys.Add((obj, Time.time + t));
			else if (obj is GameObject go)
			{
				Engine.Remove(go);
				go.transform.parent = null;
			}
			else if (obj is Component component)
				component.gameObject.components.Remove(component);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, inScene;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = (Transform)Attach(typeof(Transform));
			if (inScene)
				Engine.objects.Add(this);
		}

		public bool activeInHierarchy => inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal Component Attach(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component AddComponent(Type componentType)
		{
			var component = Attach(componentType);
			if (activeInHierarchy)
				Engine.Wake(component);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T GetComponent<T>() where T : Component => GetComponent(typeof(T)) as T;

		public T GetComponentInChildren<T>() where T : Component =>
			GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				Engine.Wake(this);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name
		{
			get => gameObject.components.Contains(this) ? gameObject.name : throw new InvalidOperationException("The " + GetType().Name + " has been destroyed.");
			set => gameObject.name = value;
		}

		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			for (var t = transform; t != null; t = t.parent)
				received |= Engine.Send(t.gameObject, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get => on;
			set
			{
				bool was = on;
				on = value;
				if (value && !was && gameObject.activeInHierarchy && this is MonoBehaviour behaviour && Engine.awoken.Contains(behaviour))
					Engine.Call(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

		public static void print(object message) => Debug.Log(message);
	}
}
