// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): only what the game's scripts call, run by the frame loop in Engine.cs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Clone(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awaken(copy);
			return copy;
		}

		public static void Destroy(Object obj) {
			if (obj != null) {
				Engine.destroyed.Add(obj);
			}
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj is Component ? ((Component)obj).gameObject : (GameObject)obj;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, alive = true, inWorld;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			if (!Engine.buildingPrefab) {
				inWorld = true;
				Engine.objects.Add(this);
			}
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
			if (value) {
				Engine.Awaken(this);
			}
		}

		public void SetActiveRecursively(bool value) {
			foreach (Transform child in transform.children) {
				child.gameObject.SetActiveRecursively(value);
			}
			SetActive(value);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = (T)Attach(new T());
			if (inWorld && !Engine.buildingScene) {
				Engine.Awaken(this);
			}
			return component;
		}

		internal Component Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			if (inWorld && component is MonoBehaviour) {
				Engine.behaviours.Add((MonoBehaviour)component);
			}
			return component;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) {
				if (c is T && c.alive) {
					return c as T;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : class {
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class {
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : class {
			if (!activeSelf) {
				return;
			}
			foreach (Component c in components) {
				if (c is T && c.alive) {
					found.Add(c as T);
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Collect(found);
			}
		}

		/// <summary>
		/// Active objects only; "a/b/c" is an object c whose parent is b and grandparent a.
		/// </summary>
		public static GameObject Find(string path) {
			string[] names = path.Split('/');
			foreach (GameObject go in Engine.objects) {
				if (go.alive && go.activeInHierarchy && go.Matches(names, names.Length - 1)) {
					return go;
				}
			}
			return null;
		}

		bool Matches(string[] names, int index) {
			if (name != names[index]) {
				return false;
			}
			return index == 0 || (transform.parent != null && transform.parent.gameObject.Matches(names, index - 1));
		}

		internal GameObject Clone(Transform parent) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component c in components) {
				if (!(c is Transform)) {
					copy.Attach(c.Copy());
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		internal bool alive = true;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<Engine.Routine> routines = new List<Engine.Routine>();

		internal override Component Copy() {
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			copy.routines = new List<Engine.Routine>();
			return copy;
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			Engine.Routine r = new Engine.Routine { owner = this, body = routine };
			routines.Add(r);
			Engine.Step(r);
			return null;
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
		}

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}

	public class Coroutine {
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Rotations are kept as Euler angles; world values add the parents' (no shear or mixed axes).
	/// </summary>
	public sealed class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		Vector3 localEuler;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			// The scripts move only root objects; for a child this is exact under an unturned, unscaled parent.
			set { localPosition += value - position; }
		}

		public Vector3 eulerAngles {
			get { return parent == null ? localEuler : parent.eulerAngles + localEuler; }
			set { localEuler = parent == null ? value : value - parent.eulerAngles; }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		internal Vector3 boxHalfSize(Vector3 size) {
			Vector3 s = Vector3.Scale(lossyScale, size) * 0.5f;
			return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z));
		}

		public void Translate(float x, float y, float z) {
			position += rotation * new Vector3(x, y, z);
		}

		public void Rotate(Vector3 eulers) {
			localEuler += eulers;
		}
	}
}
