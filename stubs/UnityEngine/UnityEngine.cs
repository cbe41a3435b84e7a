// Stand-in for the Unity engine, which can't run here: only the members the scripts call, and the
// fewest that a level needs to be set up. No physics or rendering; a level is the objects made.
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Unity delays Destroy until the end of the current frame; this stub removes the object
		/// from the live list at once.
		/// </summary>
		public static void Destroy(GameObject obj) { GameObject.live.Remove(obj); }
		public static void DontDestroyOnLoad(GameObject target) { target.kept = true; }
		public static T[] FindObjectsOfType<T>() where T : Object { return GameObject.live.OfType<T>().ToArray(); }
	}

	public class GameObject : Object {
		internal static List<GameObject> live = new List<GameObject>();
		internal bool kept;
		List<Component> components = new List<Component>();
		public string tag;
		public readonly Transform transform = new Transform();

		public GameObject(string name) { this.name = name; live.Add(this); }
		public static GameObject Find(string name) { return live.Find(g => g.name == name); }
		public T AddComponent<T>() where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		// Calls the method on each component that has it, with the value if it takes one.
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// A message that no component has is skipped silently here, whereas Unity's
				// SendMessage by default logs an error when there is no receiver.
				m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	}

	public class MonoBehaviour : Component { }
	public class Transform { public Vector3 position; }
	public class Collider : Component { public bool isTrigger; }
	public class AnimationClip { }
	public class AnimationState { public float speed = 1; }
	public enum PlayMode { StopAll }
	public enum QueueMode { CompleteOthers }

	public class Animation : Component {
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		public string playing, queued;

		public AnimationState this[string name] { get { return clips.GetValueOrDefault(name); } }
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = new AnimationState(); }
		public bool IsPlaying(string name) { return playing == name; }
		public void Play(string animation, PlayMode mode) {
			if (this[animation] != null) { playing = animation; queued = null; }
		}
		public void PlayQueued(string animation, QueueMode queue, PlayMode mode) { queued = animation; }
		public void Stop() { playing = queued = null; }
	}

	public class AudioSource : Component {
		/// <summary>
		/// In Unity isPlaying is read-only and turns false when the clip ends; here it stays true
		/// until something sets it.
		/// </summary>
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		// Unity's default force mode for a mass of 1 over one fixed step of 0.02 s.
		public void AddForce(Vector3 force) { velocity = velocity + force * 0.02f; }
	}

	public struct ContactPoint { public Vector3 normal; }
	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0), up = new Vector3(0, 1, 0), left = new Vector3(-1, 0, 0), right = new Vector3(1, 0, 0);

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public static class Mathf {
		public static float Max(float a, float b) { return Math.Max(a, b); }
	}

	public static class Input {
		// The buttons pressed in this frame.
		public static List<string> pressed = new List<string>();
		public static bool GetButtonDown(string buttonName) { return pressed.Contains(buttonName); }
	}

	public static class Application {
		public static string loadedLevelName = "";
		// Unloads every object not kept by DontDestroyOnLoad; whoever plays the level builds it again.
		public static void LoadLevel(string name) { loadedLevelName = name; GameObject.live.RemoveAll(g => !g.kept); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this dictionary for the run, unlike Unity's PlayerPrefs, which are
		/// saved between runs.
		/// </summary>
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.GetValueOrDefault(key, ""); }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
	}
}
