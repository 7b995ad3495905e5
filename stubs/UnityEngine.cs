// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: only the members that the
// game's scripts, the example and the tests call, each doing its plain part. The engine's own loop
// is played by example/Program.cs, which sends the Unity messages with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return this == other as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object FindObjectOfType(Type type) {
			return GameObject.live.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObjectOf(target).keep = true;
		}

		public static void Destroy(Object target) {
			GameObject go = GameObjectOf(target);
			// A component passed here takes its whole GameObject with it, at once; Unity destroys
			// only that component, at the end of the frame.
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			GameObject.live.Remove(go);
		}

		static GameObject GameObjectOf(Object target) {
			return target as GameObject ?? ((Component)target).gameObject;
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			live.Add(this);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name) {
			return live.FirstOrDefault(g => g.name == name);
		}

		public void SendMessage(string methodName) {
			Send(methodName, new object[0]);
		}

		public void SendMessage(string methodName, object value) {
			Send(methodName, new[] { value });
		}

		void Send(string methodName, object[] args) {
			// A message that no component receives is dropped silently here; Unity's SendMessage
			// logs an error by default.
			foreach (Component component in components.ToList()) {
				MethodInfo method = component.GetType().GetMethod(methodName,
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
					args.Select(a => a.GetType()).ToArray(), null);
				if (method != null) {
					method.Invoke(component, args);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Collider : Behaviour { }

	public class Renderer : Behaviour { }

	public class AudioListener : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			// Only logs the clip's name; Unity plays it at the position and volume given.
			Debug.Log("AudioSource: plays " + clip.name);
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Held in memory for this process only; Unity saves PlayerPrefs to disk.
		/// </summary>
		static readonly Dictionary<string, float> store = new Dictionary<string, float>();
		public static float GetFloat(string key) { return store.TryGetValue(key, out float value) ? value : 0f; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteKey(string key) { store.Remove(key); }
	}

	public static class Time {
		public static float timeScale = 1f;
		// The engine's frame count; the loop that plays the engine (example/Program.cs) advances it.
		public static int frameCount;
		// One frame at the target frame rate, 30 a second while none is set.
		public static float smoothDeltaTime {
			// A fixed value here; Unity smooths measured frame times.
			get { return timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); }
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static int targetFrameRate = -1;
		public static string loadedLevelName = "";

		public static NetworkReachability internetReachability {
			get {
				return NetworkInterface.GetIsNetworkAvailable()
					? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}

		// Drops every object that DontDestroyOnLoad did not mark.
		public static void LoadLevel(string name) {
			// No objects of the new scene are created here, unlike Unity.
			GameObject.live.Where(g => !g.keep).ToList().ForEach(Object.Destroy);
			loadedLevelName = name;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
