// Stand-in for Unity's application, input, screen, time, saved settings, camera and physics queries
// (not Unity): the host sets the platform, the screen, the pointer and the keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.buildList, name)); }
	}

	public static class Screen
	{
		public static int width = 320;
		public static int height = 480;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Ended }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		// Host side, for the next frame: a screen point (y up), its phase (none while up) and fingers,
		// and the keys held.
		public static Vector3 pointer;
		public static TouchPhase? phase;
		public static int fingers = 1;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		static bool touchScreen { get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; } }

		public static int touchCount { get { return touchScreen && phase != null ? fingers : 0; } }
		public static Touch GetTouch(int index) { return new Touch { phase = phase.Value, position = pointer }; }
		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetMouseButtonDown(int button) { return phase == TouchPhase.Began; }
		public static bool GetMouseButton(int button) { return phase != null && phase != TouchPhase.Ended; }
		public static bool GetMouseButtonUp(int button) { return phase == TouchPhase.Ended; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		// A press is held after its first frame, a release is over; keys are let go.
		internal static void NextFrame()
		{
			phase = phase == TouchPhase.Began ? TouchPhase.Moved : phase == TouchPhase.Ended ? null : phase;
			keys.Clear();
		}
	}

	// key=value lines in a text file, read on first use and written by Save.
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		public static string path { get { return file; } set { file = value; values = null; } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							int eq = line.LastIndexOf('=');
							values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
						}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { int value; Values.TryGetValue(key, out value); return value; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value)); }
	}

	// Perspective, at its position looking along +z, 60 degrees of vertical view.
	public class Camera : Component
	{
		const float tanHalfView = 0.57735f;

		public static Camera main { get { return Engine.objects.Where(go => go.active).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c); } }

		static float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(0.5f + d.x / (2 * d.z * tanHalfView * aspect), 0.5f + d.y / (2 * d.z * tanHalfView), d.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			return new Ray(transform.position, new Vector3((v.x - 0.5f) * 2 * tanHalfView * aspect, (v.y - 0.5f) * 2 * tanHalfView, 1));
		}
	}

	public static class Physics
	{
		// The nearest collider box the ray meets within distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in Engine.objects)
			{
				if (!go.active || !go.collider)
					continue;
				Bounds box = go.collider.bounds;
				float near = 0, far = distance;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float o = ray.origin[axis], d = ray.direction[axis];
					float min = box.center[axis] - box.size[axis] / 2, max = box.center[axis] + box.size[axis] / 2;
					if (Math.Abs(d) < 1e-9f)
					{
						if (o < min || o > max)
							far = -1;
						continue;
					}
					float t1 = (min - o) / d, t2 = (max - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far)
				{
					distance = near;
					hitInfo.rigidbody = go.rigidbody;
					found = true;
				}
			}
			return found;
		}
	}
}
