// Stand-in for Unity's objects, components and frame loop (not Unity): only what the game's scripts
// call, and the host side (Engine) that builds scenes and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed or missing object tests false and equals null.
		public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.IsDestroyed(); }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		internal virtual bool IsDestroyed() { return destroyed; }

		public static void Destroy(Object obj) { Engine.destroyAtEndOfFrame.Add(obj); }

		public static Object Instantiate(Object original)
		{
			GameObject copy = (GameObject)original.MemberwiseClone();
			copy.components = new List<Component>();
			foreach (Component c in ((GameObject)original).components)
			{
				Component cc = (Component)c.MemberwiseClone();
				cc.go = copy;
				cc.started = false;
				copy.components.Add(cc);
			}
			Engine.objects.Add(copy);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component { return (T)components.FirstOrDefault(c => c is T); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			components.Add(c);
			return c;
		}

		// Calls the method of that name, public or not, on each script of this object.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				c.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		internal override bool IsDestroyed() { return go.destroyed; }

		internal void Call(string methodName, object value)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (this is MonoBehaviour && m != null)
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;

		public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public float drag;
		public float mass = 1;

		// One fixed step of 0.02 s.
		public void AddForce(Vector3 force) { velocity = velocity + force * (0.02f / mass); }

		// Turned by the yaw only.
		public void AddRelativeForce(Vector3 force)
		{
			double yaw = transform.eulerAngles.y * Math.PI / 180;
			float cos = (float)Math.Cos(yaw), sin = (float)Math.Sin(yaw);
			AddForce(new Vector3(force.x * cos + force.z * sin, force.y, force.z * cos - force.x * sin));
		}

		internal void Move(float dt)
		{
			if (useGravity)
				velocity.y -= 9.81f * dt;
			velocity = velocity * Math.Max(0, 1 - drag * dt);
			transform.position = transform.position + velocity * dt;
		}
	}

	// A box centred on its object; the host sets its size.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
	}

	// Host side: the scene's objects, the build list and its scene builder, the frame and its draw list.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> drawList = new List<string>();
		public static string[] buildList;
		public static Action<int> builder;
		internal static List<Object> destroyAtEndOfFrame = new List<Object>();
		internal static int levelToLoad = -1;

		// contacts: what the host's physics reports this frame, after Start and before Update.
		public static void Frame(float deltaTime, Action contacts = null)
		{
			Time.deltaTime = deltaTime;
			GameObject[] scene = objects.ToArray();
			foreach (GameObject go in scene)
				foreach (Component c in go.components.ToArray())
					if (go.active && !c.started)
					{
						c.started = true;
						c.Call("Start", null);
					}
			if (contacts != null)
				contacts();
			Send(scene, "Update");
			foreach (GameObject go in scene)
				if (go.active && go.rigidbody)
					go.rigidbody.Move(deltaTime);
			drawList.Clear();
			Send(scene, "OnGUI");
			Send(scene, "OnDrawGizmos");
			foreach (Object obj in destroyAtEndOfFrame)
			{
				obj.destroyed = true;
				objects.Remove(obj as GameObject);
			}
			destroyAtEndOfFrame.Clear();
			if (levelToLoad >= 0)
				Load(levelToLoad);
			Input.NextFrame();
		}

		static void Send(GameObject[] scene, string methodName)
		{
			foreach (GameObject go in scene)
				if (go.active)
					go.SendMessage(methodName);
		}

		// Empties the scene and has the builder make the scene at that index of the build list.
		public static void Load(int index)
		{
			levelToLoad = -1;
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			destroyAtEndOfFrame.Clear();
			Application.loadedLevel = index;
			Console.WriteLine("level " + index + " " + buildList[index]);
			builder(index);
		}
	}
}
