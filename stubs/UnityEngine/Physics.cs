// Stand-in for the Unity engine's physics and navigation (UnityEngine), which don't exist here. Plain: bodies
// move by their forces with no gravity and no collision response; box colliders are checked for overlap as
// boxes aligned to the world axes; an agent goes straight to its destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode { Force }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		Vector3 force;
		public void AddForce (float x, float y, float z, ForceMode mode) { force = force + new Vector3 (x, y, z); }
		internal void Move (float dt) {
			if (!isKinematic) {
				velocity = velocity + force * (dt / mass);
				transform.position = transform.position + velocity * dt;
			}
			force = Vector3.zero;
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);
		internal Vector3 Center { get { return transform.position + transform.rotation * center; } }
		/// <summary>
		/// The box is sized from size alone, while Unity also scales a box collider by its object's
		/// scale.
		/// </summary>
		internal Vector3 Extent {
			get {
				Quaternion r = transform.rotation;
				return (r * new Vector3 (size.x / 2, 0, 0)).Abs () + (r * new Vector3 (0, size.y / 2, 0)).Abs () + (r * new Vector3 (0, 0, size.z / 2)).Abs ();
			}
		}
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		internal static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)> ();

		static List<BoxCollider> Colliders () {
			return Engine.Components ().OfType<BoxCollider> ().Where (c => c.enabled && c.gameObject.activeInHierarchy).ToList ();
		}

		// One fixed step: bodies move, then pairs that touch where one side has a Rigidbody get Enter and Exit.
		internal static void Step () {
			foreach (Rigidbody body in Engine.Components ().OfType<Rigidbody> ().Where (b => b.gameObject.activeInHierarchy)) {
				body.Move (Time.deltaTime);
			}
			List<BoxCollider> colliders = Colliders ();
			bool[] moving = colliders.Select (c => (bool)c.rigidbody).ToArray ();
			Vector3[] centers = colliders.Select (c => c.Center).ToArray ();
			Vector3[] extents = colliders.Select (c => c.Extent).ToArray ();
			HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					// Any pair with a Rigidbody on either side counts here, kinematic ones
					// included. So two kinematic bodies, or a kinematic body and a plain collider,
					// still get OnCollision messages, which Unity sends only when a non-kinematic
					// body takes part.
					bool overlap = moving[i] || moving[j];
					for (int axis = 0; axis < 3 && overlap; axis++) {
						overlap = Math.Abs (centers[i][axis] - centers[j][axis]) < extents[i][axis] + extents[j][axis];
					}
					if (overlap) touching.Add ((colliders[i], colliders[j]));
				}
			}
			foreach ((BoxCollider a, BoxCollider b) in touching.Except (contacts)) Touch (a, b, "Enter");
			foreach ((BoxCollider a, BoxCollider b) in contacts.Except (touching)) Touch (a, b, "Exit");
			contacts = touching;
		}

		static void Touch (BoxCollider a, BoxCollider b, string phase) {
			if (a.isTrigger || b.isTrigger) {
				Engine.Message (a.gameObject, "OnTrigger" + phase, b);
				Engine.Message (b.gameObject, "OnTrigger" + phase, a);
			} else {
				Engine.Message (a.gameObject, "OnCollision" + phase, new Collision { gameObject = b.gameObject });
				Engine.Message (b.gameObject, "OnCollision" + phase, new Collision { gameObject = a.gameObject });
			}
		}

		// The nearest collider within maxDistance, skipping one that the ray starts inside.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			Vector3 d = direction * (1 / direction.magnitude);
			foreach (BoxCollider c in Colliders ()) {
				Vector3 center = c.Center, extent = c.Extent;
				float near = 0, far = maxDistance;
				bool inside = true;
				for (int axis = 0; axis < 3; axis++) {
					float o = origin[axis] - center[axis], e = extent[axis];
					inside &= Math.Abs (o) < e;
					if (d[axis] == 0) {
						if (Math.Abs (o) >= e) far = -1;
						continue;
					}
					float t1 = (-e - o) / d[axis], t2 = (e - o) / d[axis];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (!inside && near <= far) {
					maxDistance = near;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider;
		}
	}

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		Vector3 destination;
		bool stopped;
		public float remainingDistance { get { return (destination - transform.position).magnitude; } }
		public bool SetDestination (Vector3 target) {
			destination = target;
			return true;
		}
		public void Stop () { stopped = true; }
		public void Resume () { stopped = false; }
		void Update () {
			if (!stopped) transform.position = Vector3.MoveTowards (transform.position, destination, speed * Time.deltaTime);
		}
	}
}
