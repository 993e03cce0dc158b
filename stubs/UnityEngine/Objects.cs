// Stand-in for the Unity engine's objects and components (UnityEngine, UnityEngine.UI), which don't exist
// here: plain holders of what the game sets and reads; the renderer, sound and UI draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Only null gives false here; Unity's also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool (Object exists) { return !ReferenceEquals (exists, null); }

		// Copies the object with its components and children into the scene, active.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Forces the copy active, whereas Unity's Instantiate keeps the original's active
			// state.
			copy.SetActive (true);
			return copy;
		}
		internal Object Clone () { return (Object)MemberwiseClone (); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }
		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.name = name;
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public T GetComponentInChildren<T> () where T : Component { return GetComponentsInChildren<T> ().FirstOrDefault (); }
		/// <summary>
		/// Takes inactive children too; Unity's leaves out components on inactive objects unless
		/// includeInactive is asked for.
		/// </summary>
		public T[] GetComponentsInChildren<T> () where T : Component {
			return components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where (o => o.activeInHierarchy && o.tag == tag).ToArray (); }

		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject (parent ? name : name + "(Clone)");
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component component in components.Skip (1)) {
				Component clone = (Component)component.Clone ();
				clone.gameObject = copy;
				clone.awake = clone.started = clone.wasOn = false;
				copy.components.Add (clone);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awake, started, wasOn;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value) value.children.Add (this);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public Vector3 position {
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse (parent.rotation) * (value - parent.position) : value; }
		}
		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse (parent.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
		public void Rotate (float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle); }
		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			rotation = Quaternion.Euler ((float)(-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2 (d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// The coroutine runs until it is done or the next scene loads, even if its object goes
		/// inactive; Unity stops coroutines when their object is deactivated.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine { routine = routine };
			Engine.routines.Add (coroutine);
			coroutine.Next ();
			return coroutine;
		}
		public void Invoke (string methodName, float time) { StartCoroutine (Later (methodName, time)); }
		IEnumerator Later (string methodName, float time) {
			yield return new WaitForSeconds (time);
			Engine.Send (this, methodName);
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal float time;
		internal void Next () {
			if (!routine.MoveNext ()) {
				Engine.routines.Remove (this);
				return;
			}
			// Anything but WaitForSeconds, a nested coroutine included, waits one frame here;
			// Unity waits for a yielded coroutine to finish.
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			time = Time.time + (wait == null ? 0 : wait.seconds);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class ExecuteInEditMode : Attribute {}

	[AttributeUsage (AttributeTargets.All)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) {}
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class Shader : Object {}
	public class Sprite : Object {}

	// Graphics.Blit records on its destination the source and the material it came through.
	public class RenderTexture : Texture {
		public RenderTexture source;
		public Material material;
	}

	public class Material : Object {
		public Texture mainTexture;
		public Shader shader;
		public Dictionary<string, object> values = new Dictionary<string, object> ();
		public Material (Shader shader) { this.shader = shader; }
		public void SetFloat (string name, float value) { values[name] = value; }
		public void SetVector (string name, Vector2 value) { values[name] = value; }
	}

	public class Renderer : Component {
		public Material material = new Material (null);
	}
	public class MeshRenderer : Renderer {}

	public class Camera : Behaviour {
		public RenderTexture frame;  // the last frame, after the image effects on its object
	}

	public class Animation : Behaviour {
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public class ParticleSystem : Component {
		public bool enableEmission;
	}

	public class AudioListener : Behaviour {}
	public class AudioSource : Behaviour {}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
