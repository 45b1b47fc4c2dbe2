// Stand-in for UnityEngine.GameObject, Component, Behaviour and MonoBehaviour: components, activity,
// Find, SendMessage, Invoke and coroutines, with the Unity 4 shortcuts (transform, renderer, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Components sit in a list led by the Transform, and adding one or activating an object in the
	/// scene passes it to Engine to be awoken. Invoke timers and coroutines are queued in Engine
	/// lists.
	/// </summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool inScene, kept;
		internal bool active = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) { this.name = name; Attach(typeof(Transform)); }

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			if (value && inScene && activeInHierarchy) Engine.AwakeTree(this);
		}

		internal Component Attach(Type type)
		{
			if (type == typeof(TextMesh) && !GetComponent<Renderer>()) Attach(typeof(MeshRenderer));
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour) SceneText.FillSerializable(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = Attach(type);
			if (inScene && activeInHierarchy) Engine.Awake(c as MonoBehaviour);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.Objects())
			{
				if (go.name != path[0] || (name.StartsWith("/") && go.transform.parent != null)) continue;
				Transform t = path.Length == 1 ? go.transform : go.transform.FindChild(string.Join("/", path, 1, path.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Engine.Method(c.GetType(), methodName, true);
				if (c is MonoBehaviour && m != null && !c.destroyed)
				{
					received = true;
					Engine.Call(c, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
				}
			}
			// Unity's default RequireReceiver mode logs an error when nothing answers, but this
			// stub logs only a warning.
			if (!received) Debug.LogWarning("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Camera camera { get { return go.camera; } }
		public Animation animation { get { return go.animation; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void Invoke(string methodName, float time) { Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, rate = -1 }); }
		public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate }); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			c.Step();
			if (!c.done) Engine.routines.Add(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.Method(GetType(), methodName, true);
			// A name with no matching method throws here, where Unity logs an error and starts
			// nothing.
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null));
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Coroutine waitFor;
		internal float resumeAt;
		internal int frame;
		internal bool done;

		internal void Step()
		{
			frame = Engine.frameCount;
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (Exception e) { done = true; Engine.LogException(e); return; }
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			waitFor = routine.Current as Coroutine;
			resumeAt = wait != null ? Time.time + wait.seconds : 0;
		}

		internal void Resume()
		{
			// Only destruction of the owner ends a coroutine here, while Unity also stops a
			// behaviour's coroutines when its GameObject is deactivated.
			if (!owner) done = true;
			else if (frame < Engine.frameCount && (waitFor == null || waitFor.done) && Time.time >= resumeAt - 0.0001f) Step();
		}
	}
}
