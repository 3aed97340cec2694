// Stand-in for the Unity engine's components, input, screen, application, preferences, resources,
// immediate-mode GUI and scene manager: only what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Texture : Object {
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Animator : Behaviour {
	}

	public class Camera : Behaviour {
		internal static Camera current;

		/// <summary>
		/// The first camera on an active object: the loaded scene's.
		/// </summary>
		public static Camera main {
			get {
				if (current == null || !current.alive || !current.gameObject.activeInHierarchy) {
					current = null;
					foreach (GameObject go in Engine.objects) {
						if (go.alive && go.activeInHierarchy && go.GetComponent<Camera>() != null) {
							current = go.GetComponent<Camera>();
							break;
						}
					}
				}
				return current;
			}
		}
	}

	public class AndroidJavaObject {
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		/// <summary>
		/// A phone at rest, screen up; the player's tilt sets x.
		/// </summary>
		public static Vector3 acceleration = new Vector3(0, 0, -1);
		internal static HashSet<string> held = new HashSet<string>();

		internal static void Reset() {
			acceleration = new Vector3(0, 0, -1);
			held.Clear();
		}

		public static bool GetKey(string name) {
			return held.Contains(name);
		}

		public static bool GetKey(KeyCode key) {
			return held.Contains(key.ToString().ToLowerInvariant());
		}
	}

	public sealed class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
	}

	public enum RuntimePlatform {
		Android
	}

	public enum NetworkReachability {
		NotReachable
	}

	public enum TextAnchor {
		LowerCenter
	}

	public static class Application {
		/// <summary>
		/// The scripts are written for the Android build.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

		public static void OpenURL(string url) {
			Engine.Print("OpenURL " + url);
		}

		public static void Quit() {
			Engine.Print("Quit");
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.Print(message == null ? "Null" : message.ToString());
		}
	}

	/// <summary>
	/// Kept in memory; the player loads and saves them in a file between starts.
	/// </summary>
	public static class PlayerPrefs {
		internal static readonly SortedDictionary<string, object> data = new SortedDictionary<string, object>();

		public static void SetString(string key, string value) { data[key] = value; }
		public static void SetInt(string key, int value) { data[key] = value; }
		public static bool HasKey(string key) { return data.ContainsKey(key); }

		public static string GetString(string key) {
			object value;
			return data.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static int GetInt(string key) {
			object value;
			return data.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			return Engine.Load(path);
		}
	}

	public class GUIStyle {
	}

	/// <summary>
	/// Each frame's controls are kept for the player; a Button answers true when the player clicks
	/// its caption.
	/// </summary>
	public static class GUI {
		internal static readonly List<(string kind, Rect rect, string text)> controls = new List<(string, Rect, string)>();
		internal static string click;

		public static void BeginGroup(Rect position) {
		}

		public static void EndGroup() {
		}

		public static void Box(Rect position, string text, GUIStyle style) {
			controls.Add(("Box", position, text));
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			controls.Add(("Label", position, text));
		}

		public static bool Button(Rect position, string text) {
			controls.Add(("Button", position, text));
			if (click == text) {
				click = null;
				return true;
			}
			return false;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// The scene is built at the end of the frame.
		/// </summary>
		public static void LoadScene(string sceneName) {
			Engine.pendingScene = sceneName;
		}
	}
}
